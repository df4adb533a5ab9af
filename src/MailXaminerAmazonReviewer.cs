/*
 * Connects a review client to a data layer that stores cases, subjects, mails and reviewer
 * comments, and hands every row it reads back to the caller through events instead of return
 * values. OpenSubject runs several select queries in one call and keeps the result set together
 * with the subject's id. Later reads for that same subject look for their table in that set and
 * query the data layer only when it is absent. SendForReview writes a case, a subject,
 * per-reviewer entries and the mails, either one call at a time or, when InsertInTransaction is
 * set, through a shared queue of insert operations executed in batches.
 */
using System;
using Logger;
using System.Data;
using System.Collections.Generic;

using PrinoVexReviewUtil;
using CDT.SysMessagingItems;
using MailXaminerAmazonReviewerClient.AmazonReviewerService;

namespace MailXaminerAmazonReviewerClient
{
    public class MailXaminerAmazonReviewer
    {
        /// <summary>
        /// Member names are appended as text to a DataView sort expression in SortDTByColumn, so
        /// they must stay spelled exactly as the keywords that expression accepts.
        /// </summary>
        internal enum SortType
        {
            DESC,
            ASC
        }

        /// <summary>
        /// Raised once per mail row while sending for review; the handler is expected to assign the
        /// ref Mail argument, and a Mail still null afterwards makes the caller skip that row.
        /// </summary>
        public delegate void GetMailForAmazonClient(ref Mail objMail,MailID ID,string pMD5,bool param);
        public delegate void MailFoundHandler(SubjectDetailVO subject);
        public delegate void MailImportanceFound(SubjectDetailsReviewVO p_SubjectDetailsReviewVO);
        public delegate void ReviewerFound(UserVO reviewer);
        public delegate void ReviewerStatusFound(SubjectReviewVO reviewerStatus);
        public delegate void SubjectCommentsFound(SubjectReviewCommentVO subject);
        public delegate void SubjectFound(SubjectVO subject);

        /// <summary>
        /// Backing delegates for the public events below; the class null-checks and invokes these
        /// fields directly, so with no handler attached a row is still read and converted but then
        /// dropped.
        /// </summary>
        GetMailForAmazonClient _eGetMailForAmazonClient;
        SubjectFound _eSubjectFound;
        MailFoundHandler _eMailFound;
        SubjectCommentsFound _eSubjectCommentsFound;
        ReviewerFound _eReviewerFound;
        ReviewerStatusFound _eReviewerStatusFound;
        MailImportanceFound _eMailImportanceFound;

        public Logger.ExceptionLogger m_objLogFile;
        string CLASS_NAME;
        /// <summary>
        /// Every database read and write in this class goes through this one instance, which also
        /// holds the logged-in user's details used as the subject's TechID.
        /// </summary>
        DataManager objDataManager;
        /// <summary>
        /// Result set of the last successful OpenSubject call; the Get methods look inside it by
        /// table name to avoid a second query for the open subject.
        /// </summary>
        System.Data.DataSet OpenReviewDataSet;
        /// <summary>
        /// Id of the subject whose rows are held in OpenReviewDataSet; zero after construction and
        /// while OpenSubject is running, and left at zero if OpenSubject fails.
        /// </summary>
        ulong CurrentSubjectID;
        /// <summary>
        /// Queued insert operations shared across calls: the CreateEnteries helpers and
        /// AddMailEnteryForEveryReviewer append to it in transaction mode, and
        /// SendForReviewInTransaction and CommitMails execute and clear it.
        /// </summary>
        List<InsertOperationParam> InsertsOperationsCache;
        /// <summary>
        /// Chooses the write path: when true, SendForReview delegates to SendForReviewInTransaction
        /// and the helper methods queue inserts instead of writing each row at once.
        /// </summary>
        public bool InsertInTransaction;

        /// <summary>
        /// Explicit add and remove accessors that combine handlers into the private delegate
        /// fields, so the class can invoke those fields itself.
        /// </summary>
        public event GetMailForAmazonClient eGetMailForAmazonClient
        {
            add { _eGetMailForAmazonClient += value; }
            remove { _eGetMailForAmazonClient -= value; }
        }
        public event SubjectFound eSubjectFound
        {
            add { _eSubjectFound += value; }
            remove { _eSubjectFound -= value; }
        }
        public event MailFoundHandler eMailFound
        {
            add { _eMailFound += value; }
            remove { _eMailFound -= value; }
        }
        public event SubjectCommentsFound eSubjectCommentsFound
        {
            add { _eSubjectCommentsFound += value; }
            remove { _eSubjectCommentsFound -= value; }
        }
        public event ReviewerFound eReviewerFound
        {
            add { _eReviewerFound += value; }
            remove { _eReviewerFound -= value; }
        }
        public event ReviewerStatusFound eReviewerStatusFound
        {
            add { _eReviewerStatusFound += value; }
            remove { _eReviewerStatusFound -= value; }
        }
        public event MailImportanceFound eMailImportanceFound
        {
            add { _eMailImportanceFound += value; }
            remove { _eMailImportanceFound -= value; }
        }

        #region Public Methods

        /// <summary>
        /// Passes the data layer's logged-in user record straight through.
        /// </summary>
        public UserVO GetLoggedInUserDetails()
        {
            return objDataManager.GetLoggedInUserDetails();
        }

        /// <summary>
        /// Loads a subject's mails, comments, reviewer statuses and reviewer details in one
        /// ExecuteSelectTransaction call and caches the result; returns true only when a data set
        /// came back.
        /// </summary>
        public bool OpenSubject(SubjectVO Subject)
        {
            string CURRENT_METHOD = "OpenSubject";
            bool retVal = false;
            // Reset first so that any failure below leaves no subject marked as open and the Get
            // methods fall back to direct queries.
            CurrentSubjectID = 0;
            List<SelectOperationParam> objSelectOpParamList;
            SelectOperationParam objSelectOpParam;
            string[] strSplitReviewIDsList;
            List<ulong> ReviewerIDList;

            try
            {
                // The previous subject's tables are dropped before the new queries run, so a
                // failed open never leaves stale rows behind.
                if (OpenReviewDataSet != null)
                {
                    OpenReviewDataSet.Tables.Clear();
                    OpenReviewDataSet = null;
                }

                objSelectOpParam = null;
                objSelectOpParamList = new List<SelectOperationParam>();

                //For Select Subject Details table
                objSelectOpParam = objDataManager.PrepareGetMailQuery(Subject.SubjectID);
                objSelectOpParamList.Add(objSelectOpParam);

                //For Select Subject Review Comments
                objSelectOpParam = objDataManager.PrepareGetReviewCommentsQuery(Subject.SubjectID);
                objSelectOpParamList.Add(objSelectOpParam);

                //For Get All Reviewers Status
                objSelectOpParam = objDataManager.PrepareGetAllReviewersStatusForSubjectIDQuery(Subject.SubjectID);
                objSelectOpParamList.Add(objSelectOpParam);

                //For Select Reviewer details for selected subject
                strSplitReviewIDsList = Subject.RevIDs.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (strSplitReviewIDsList != null)
                {
                    ReviewerIDList = new List<ulong>();
                    for (int iIndex = 0; iIndex < strSplitReviewIDsList.Length; iIndex++)
                    {
                        // A non-numeric id such as "4,x" throws here; the catch below logs it and
                        // the method returns false without running any query.
                        ReviewerIDList.Add(Convert.ToUInt64(strSplitReviewIDsList[iIndex]));
                    }

                    objSelectOpParam = objDataManager.PrepareGetReviewerDetailsForGivenReviewerIDsQuery(ReviewerIDList);
                    objSelectOpParamList.Add(objSelectOpParam);
                }

                // Three queries, or four when the reviewer list was built, are handed over
                // together; the later Get methods find their results by the table names in this
                // set.
                OpenReviewDataSet = objDataManager.ExecuteSelectTransaction(objSelectOpParamList.ToArray());

                if (OpenReviewDataSet != null)
                {
                    // Only now does the subject become current, so the cache is used only after a
                    // data set was actually returned.
                    CurrentSubjectID = Subject.SubjectID;
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                // On failure the set's tables are emptied, so cache lookups for this subject find
                // no table and fall back to direct queries.
                if (OpenReviewDataSet != null)
                    OpenReviewDataSet.Tables.Clear();
                m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
            }

            return retVal;
        }

        /// <summary>
        /// Returns the data layer's login result unchanged; no state in this class is set by it.
        /// </summary>
        public bool ValidateLoginDetails(Credentials cred)
        {
            return objDataManager.Login(cred);
        }

        /// <summary>
        /// Queries the subjects of one case and raises eSubjectFound once per row with a filled
        /// SubjectVO.
        /// </summary>
        public void GetAllSubjectsForGivenCase(string CaseName)
        {
            string CURRENT_METHOD = "GetAllSubjectsForGivenCase";
            SubjectVO objSubjectVO;
            DataTable dtTable;

            // The try wraps the whole loop, so one row that fails conversion stops all later rows
            // and the error is only logged.
            try
            {
                dtTable = objDataManager.GetSubjects(CaseName);
                if (dtTable != null)
                {
                    foreach (DataRow dr in dtTable.Rows)
                    {
                        objSubjectVO = new SubjectVO();
                        objSubjectVO.CaseID = Convert.ToUInt64(dr["CASE_ID"]);
                        objSubjectVO.CreationTime = Convert.ToDateTime(dr["CREATION_TIME"]);
                        objSubjectVO.RevIDs = Convert.ToString(dr["REV_IDS"]);
                        objSubjectVO.Subject = Convert.ToString(dr["SUBJECT"]);
                        objSubjectVO.SubjectID = Convert.ToUInt64(dr["SUBJECT_ID"]);
                        objSubjectVO.TechID = Convert.ToUInt64(dr["TECH_ID"]);
                        if (_eSubjectFound != null)
                        {
                            _eSubjectFound(objSubjectVO);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
            }
        }

        /// <summary>
        /// Raises eMailFound for each mail of a subject, reading from the OpenSubject cache when
        /// this subject is the open one and from the data layer otherwise.
        /// </summary>
        public void GetAllMailsForGivenSubject(ulong SubjectID)
        {
            string CURRENT_METHOD = "GetAllMailsForGivenSubject";
            DataTable dtMail;
            SubjectDetailVO objMail;

            try
            {
                dtMail = null;
                // The cache is used only for the subject opened last; any other id always goes to
                // the data layer.
                if (CurrentSubjectID == SubjectID)
                {
                    if (OpenReviewDataSet.Tables.Contains("TBL_SUBJECT_DETAILS"))
                        dtMail = OpenReviewDataSet.Tables["TBL_SUBJECT_DETAILS"];
                }

                // Also reached when the open subject's set has no table by this name.
                if (dtMail == null)
                    dtMail = objDataManager.GetMails(SubjectID);
                if (dtMail != null)
                {
                    foreach (DataRow dr in dtMail.Rows)
                    {
                        objMail = new SubjectDetailVO();
                        objMail.FromAddr = Convert.ToString(dr["FROM_ADDR"]);
                        objMail.HasAttach = Convert.ToBoolean(dr["HAS_ATTACH"]);
                        objMail.ItemID = Convert.ToUInt64(dr["ITEM_ID"]);
                        objMail.ItemType = Convert.ToString(dr["ITEM_TYPE"]);
                        objMail.MailSize = Convert.ToUInt64(dr["MAIL_SIZE"]);
                        objMail.MailSubject = Convert.ToString(dr["MAIL_SUBJECT"]);
                        objMail.ReceivedOn = Convert.ToDateTime(dr["RECEIVED_ON"]);
                        objMail.SentOn = Convert.ToDateTime(dr["SENT_ON"]);
                        objMail.SubjectID = Convert.ToUInt64(dr["SUBJECT_ID"]);
                        objMail.ToAddr = Convert.ToString(dr["TO_ADDRS"]);
                        objMail.UniqueID = Convert.ToString(dr["UNIQUE_ID"]);

                        if (_eMailFound != null)
                        {
                            _eMailFound(objMail);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
            }
        }

        /// <summary>
        /// Raises eReviewerFound for every reviewer returned by the data layer, whatever subject is
        /// open.
        /// </summary>
        public void GetAllReviewers()
        {
            string CURRENT_METHOD = "GetAllReviewers";
            DataTable dtReviewers;
            UserVO objReviewer;

            // This query sits outside any try, so an exception from it reaches the caller instead
            // of the log.
            dtReviewers = objDataManager.GetReviewers();
            if (dtReviewers != null)
            {
                foreach (DataRow dr in dtReviewers.Rows)
                {
                    // Unlike the other readers, the try is per row: a row that fails conversion is
                    // logged and the loop goes on with the next.
                    try
                    {
                        objReviewer = new UserVO();
                        objReviewer.DisplayName = Convert.ToString(dr["DISPLAY_NAME"]);
                        objReviewer.ContactNo = Convert.ToString(dr["CONTACT_NO"]);
                        objReviewer.UserID = Convert.ToUInt64(dr["USER_ID"]);
                        objReviewer.EmailID = Convert.ToString(dr["EMAIL_ID"]);
                        objReviewer.Address = Convert.ToString(dr["ADDRESS"]);
                        if (_eReviewerFound != null)
                        {
                            _eReviewerFound(objReviewer);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Raises eSubjectCommentsFound for every comment of a subject, from all reviewers, using
        /// the open subject's cached table when possible.
        /// </summary>
        public void GetAllCommentsForGivenSubject(ulong SubjectID)
        {
            string CURRENT_METHOD = "GetAllCommentsForGivenSubject";
            DataTable dtSubjectRevert;
            SubjectReviewCommentVO objSub;

            try
            {
                dtSubjectRevert = null;
                if (CurrentSubjectID == SubjectID)
                {
                    if (OpenReviewDataSet.Tables.Contains("TBL_SUBJECT_REVIEW_COMMENTS"))
                        dtSubjectRevert = OpenReviewDataSet.Tables["TBL_SUBJECT_REVIEW_COMMENTS"];
                }

                if (dtSubjectRevert == null)
                    dtSubjectRevert = objDataManager.GetReviewComments(SubjectID);
                if (dtSubjectRevert != null)
                {
                    foreach (DataRow dr in dtSubjectRevert.Rows)
                    {
                        objSub = new SubjectReviewCommentVO();
                        objSub.SubRevCommentID = Convert.ToUInt64(dr["SUBJECT_REVIEW_COMMENTS_ID"]);
                        objSub.PostedOn = Convert.ToDateTime(dr["POSTED_ON"]);
                        objSub.Comment = Convert.ToString(dr["COMMENT"]);
                        objSub.CommentedByReviewer = Convert.ToBoolean(dr["COMMENT_BY_REV"]);
                        objSub.ReviewerID = Convert.ToUInt64(dr["REVIEWER_ID"]);

                        if (_eSubjectCommentsFound != null)
                        {
                            _eSubjectCommentsFound(objSub);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
            }
        }

        /// <summary>
        /// Same as the three-argument overload with refresh false, so cached rows are used when
        /// this subject is open.
        /// </summary>
        public void GetReviewComments(ulong SubjectID, ulong ReviewerID)
        {
            GetReviewComments(SubjectID, ReviewerID, false);
        }

        /// <summary>
        /// Raises eSubjectCommentsFound for one reviewer's comments on a subject; refresh true
        /// skips the cache and always queries the data layer.
        /// </summary>
        public void GetReviewComments(ulong SubjectID, ulong ReviewerID, bool refresh)
        {
            try
            {
                DataTable dtSubjectRevert = null;
                if (CurrentSubjectID == SubjectID && !refresh)
                {
                    if (OpenReviewDataSet.Tables.Contains("TBL_SUBJECT_REVIEW_COMMENTS"))
                    {
                        dtSubjectRevert = OpenReviewDataSet.Tables["TBL_SUBJECT_REVIEW_COMMENTS"];
                        // The filter is set on the cached table's shared DefaultView and stays
                        // there after this call; the table's own Rows, which
                        // GetAllCommentsForGivenSubject reads, are not filtered.
                        DataView dv = dtSubjectRevert.DefaultView;
                        // For ReviewerID 42 the filter text is "REVIEWER_ID=42", which keeps only
                        // that reviewer's rows.
                        dv.RowFilter = "REVIEWER_ID=" + ReviewerID;
                        // ToTable copies the filtered rows into a new table; an empty copy is not
                        // null, so no direct query follows.
                        dtSubjectRevert = dv.ToTable();
                    }
                }
                // Reached when refresh is true, another subject is asked for, or the cached table
                // is missing.
                if (dtSubjectRevert == null)
                    dtSubjectRevert = objDataManager.GetReviewComments(SubjectID, ReviewerID);
                if (dtSubjectRevert != null)
                {
                    foreach (DataRow dr in dtSubjectRevert.Rows)
                    {
                        SubjectReviewCommentVO objSub = new SubjectReviewCommentVO();
                        objSub.SubRevCommentID = Convert.ToUInt64(dr["SUBJECT_REVIEW_COMMENTS_ID"]);
                        objSub.PostedOn = Convert.ToDateTime(dr["POSTED_ON"]);
                        objSub.Comment = Convert.ToString(dr["COMMENT"]);
                        objSub.CommentedByReviewer = Convert.ToBoolean(dr["COMMENT_BY_REV"]);
                        objSub.ReviewerID = Convert.ToUInt64(dr["REVIEWER_ID"]);

                        if (_eSubjectCommentsFound != null)
                        {
                            _eSubjectCommentsFound(objSub);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReviewComments", ex);
            }
        }

        /// <summary>
        /// Queries the per-reviewer importance and read flags of one mail and raises
        /// eMailImportanceFound for each row, sorted descending on IMPORTANCE.
        /// </summary>
        public void GetMailImportanceStatusDetails(ulong SubjectID, string UniqueID)
        {
            DataTable objMailImportanceStatusDetailsDataTable;
            SubjectDetailsReviewVO objReviewVOInstance;

            try
            {
                objMailImportanceStatusDetailsDataTable = objDataManager.GetMailImportanceStatusDetails(SubjectID, UniqueID);
                //Sort In DESC Order
                objMailImportanceStatusDetailsDataTable = SortDTByColumn(objMailImportanceStatusDetailsDataTable, "IMPORTANCE", SortType.DESC);

                // A null or empty table raises no events and writes a message to the error log
                // instead.
                if (objMailImportanceStatusDetailsDataTable != null 
                    && objMailImportanceStatusDetailsDataTable.Rows.Count > 0)
                {
                    foreach (DataRow objRow in objMailImportanceStatusDetailsDataTable.Rows)
                    {
                        objReviewVOInstance = new SubjectDetailsReviewVO();
                        objReviewVOInstance.Importance = Convert.ToBoolean(objRow["IMPORTANCE"]);
                        objReviewVOInstance.ReviewerID = Convert.ToUInt64(objRow["REVIEWER_ID"]);
                        objReviewVOInstance.ItemRead = Convert.ToBoolean(objRow["ITEM_READ"]);
                        if (_eMailImportanceFound != null)
                        {
                            _eMailImportanceFound(objReviewVOInstance);
                        }
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetMailImportanceStatusDetails", "MailImportanceStatusDetails dataTable is null or there are no entries.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailImportanceStatusDetails", ex);
            }
        }

        /// <summary>
        /// Writes a case, a subject, the reviewer entries and the mails one data-layer call at a
        /// time, then sets the subject's review status; returns true only when that final status
        /// update succeeds.
        /// </summary>
        public bool SendForReview(ReviewData data)
        {
            bool retVal = false;

            // With the flag set, the whole send runs through the batched path instead and this
            // method does nothing else.
            if (InsertInTransaction)
                return SendForReviewInTransaction(data);

            string CURRENT_METHOD = "SendForReview";
            // A case is looked up by name and created only when the lookup returns zero; zero from
            // both means failure.
            ulong CaseId = objDataManager.TryGetCaseId(data.CaseName);
            if (CaseId == 0)
            {
                CaseVO objCaseVO = new CaseVO();
                objCaseVO.CaseName = data.CaseName;
                objCaseVO.CreationTime = DateTime.Now;
                objCaseVO.CaseDesc = data.CaseDesciption;
                CaseId = objDataManager.CreateCase(objCaseVO);
            }
            if (CaseId == 0)
                return retVal;

            SubjectVO objSubjectVO = new SubjectVO();
            objSubjectVO.CaseID = CaseId;
            objSubjectVO.RevIDs = data.ReviewerIds;
            objSubjectVO.Subject = data.Subject;
            objSubjectVO.CreationTime = DateTime.Now;
            // The sender recorded on the subject is the user the data layer holds as logged in.
            objSubjectVO.TechID = objDataManager.userDetails.UserID;
            ulong SubjectId = objDataManager.CreateSubject(objSubjectVO);
            if (SubjectId == 0)
                return retVal;

            // One review entry per reviewer id must succeed before any mail is written; a failure
            // returns false with the case and subject already stored.
            if (!CreateEnteriesForSubjectReviews(SubjectId, data.ReviewerIds))//Bug Id: 9385
                return retVal;

            // Reviewer comment rows are written only when the request carries a non-empty comment.
            if (!String.IsNullOrEmpty(data.Comment))
                if (!CreateEnteriesForSubjectReviewerComments(SubjectId, data.ReviewerIds, data.Comment))
                    return retVal;

            string readerMD5;
            MailID mailId;
            Mail objMail;
            SubjectDetailVO objSbjDetlVO;
            ulong itemid;
            SubjectDetailsDataVO objDtlDtaVO;
            // Each row of the caller's mail table is handled on its own: a row that throws is
            // logged and skipped, and the loop goes on.
            foreach (DataRow row in data.mails.Rows)
            {
                try
                {
                    readerMD5 = Convert.ToString(row["ReaderMD5"]);
                    mailId = MailID.GetMailIDObject(Convert.ToString(row["CompMailId"]));
                    objMail = null;
                    // The Mail object comes only from the event handler; with no handler attached
                    // every row is skipped and only the case, subject and review entries are
                    // written.
                    if (_eGetMailForAmazonClient != null)
                        _eGetMailForAmazonClient(ref objMail, mailId, readerMD5, true);
                    if (objMail != null)
                    {
                        objSbjDetlVO = GetSubjectDetailVo(SubjectId, row);
                        objSbjDetlVO.UniqueID = mailId.GetUniqueID();
                        // HasAttach is derived from the fetched Mail, not from the row: true only
                        // when Attachments is non-null and has at least one item.
                        if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                            objSbjDetlVO.HasAttach = true;
                        else
                            objSbjDetlVO.HasAttach = false;
                        itemid = objDataManager.AddSubjectDetailsVo(objSbjDetlVO);

                        // The mail body is stored only when the detail insert returned a non-zero
                        // item id and every reviewer got an entry for that item.
                        if (itemid != 0 && AddMailEnteryForEveryReviewer(itemid, data.ReviewerIds))
                        {
                            objDtlDtaVO = new SubjectDetailsDataVO();
                            objDtlDtaVO.ItemID = itemid;
                            objDtlDtaVO.ItemObj = objMail;
                            objDataManager.AddSubjectDetailDataVo(objDtlDtaVO);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
                }
            }

            // The return value depends only on this status update; skipped or failed mail rows do
            // not change it.
            retVal = objDataManager.UpdateSubjectReviewTabStatus(SubjectId, ReviewStatusNames.REVIEW_NOT_STARTED);
            return retVal;
        }

        /// <summary>
        /// Does the same work as SendForReview in three stages: reviewer and comment inserts are
        /// executed as one batch, then mail detail inserts go out in groups of ten, and for each
        /// group CommitMails executes the reviewer-entry and mail-data inserts as a second batch.
        /// </summary>
        public bool SendForReviewInTransaction(ReviewData data)
        {
            bool retVal = false;
            // Anything left in the shared queue from an earlier call is discarded, so only this
            // send's inserts are executed.
            InsertsOperationsCache.Clear();

            string CURRENT_METHOD = "SendForReviewInTransaction";
            ulong CaseId = objDataManager.TryGetCaseId(data.CaseName);
            if (CaseId == 0)
            {
                CaseVO objCaseVO = new CaseVO();
                objCaseVO.CaseName = data.CaseName;
                objCaseVO.CreationTime = DateTime.Now;
                objCaseVO.CaseDesc = data.CaseDesciption;
                CaseId = objDataManager.CreateCase(objCaseVO);
            }
            if (CaseId == 0)
                return retVal;

            SubjectVO objSubjectVO = new SubjectVO();
            objSubjectVO.CaseID = CaseId;
            objSubjectVO.RevIDs = data.ReviewerIds;
            objSubjectVO.Subject = data.Subject;
            objSubjectVO.CreationTime = DateTime.Now;
            objSubjectVO.TechID = objDataManager.userDetails.UserID;
            ulong SubjectId = objDataManager.CreateSubject(objSubjectVO);
            if (SubjectId == 0)
                return retVal;

            if (!CreateEnteriesForSubjectReviews(SubjectId, data.ReviewerIds))//Bug Id: 9385
                return retVal;

            if (!String.IsNullOrEmpty(data.Comment))
                if (!CreateEnteriesForSubjectReviewerComments(SubjectId, data.ReviewerIds, data.Comment))
                    return retVal;

            //Add Queries To execute in batch - 1
            if (InsertInTransaction && InsertsOperationsCache.Count > 0)
            {
                // Stage one: the review and comment inserts queued by the two helpers run
                // together; any error text returned aborts the send before a single mail is
                // stored.
                string Errors = null;
                objDataManager.ExecuteInsertTranaction(InsertsOperationsCache.ToArray(), out Errors);
                InsertsOperationsCache.Clear();
                if (Errors != null)
                {
                    m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, Errors);
                    return false;
                }
            }

            // index and mailsList track the current group; mailsList holds the fetched Mail
            // objects in the same order as their detail inserts in the queue.
            int index = 0;
            bool chunksStored = true;
            List<Object> mailsList = new List<Object>();
            string readerMD5;
            MailID mailId;
            Mail objMail;
            SubjectDetailVO objSbjDetlVO;
            InsertOperationParam insertOpParam;
            foreach (DataRow row in data.mails.Rows)
            {
                try
                {
                    readerMD5 = Convert.ToString(row["ReaderMD5"]);
                    mailId = MailID.GetMailIDObject(Convert.ToString(row["CompMailId"]));
                    objMail = null;
                    if (_eGetMailForAmazonClient != null)
                        _eGetMailForAmazonClient(ref objMail, mailId, readerMD5, true);
                    if (objMail != null)
                    {
                        objSbjDetlVO = GetSubjectDetailVo(SubjectId, row);
                        objSbjDetlVO.UniqueID = mailId.GetUniqueID();
                        if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                            objSbjDetlVO.HasAttach = true;
                        else
                            objSbjDetlVO.HasAttach = false;
                        // The detail insert is only prepared here; it runs in CommitMails, which
                        // needs the new item ids before the reviewer and data rows can be built.
                        insertOpParam = objDataManager.PrepareAddSubjectDetailsVoQuery(objSbjDetlVO);
                        mailsList.Add(objMail);
                        InsertsOperationsCache.Add(insertOpParam);
                        index++;

                        // With 23 usable mails, groups of 10 are committed after the tenth and
                        // twentieth, and the final 3 are committed after the loop.
                        if (index == 10 && mailsList.Count == 10)
                        {
                            //Execute Add Mail and Mail Details Queries - 2
                            string Errors = null;
                            ulong[] objIds = null;
                            object[] objMails = mailsList.ToArray();
                            
                            CommitMails(data, ref Errors, ref objIds, objMails);
                            if (Errors != null)
                            {
                                m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, Errors);
                                chunksStored = false;
                            }
                            
                            // Resetting all three makes the next group start empty, whether this
                            // group succeeded or not.
                            mailsList.Clear();
                            InsertsOperationsCache.Clear();
                            index = 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
                }
            }
            
            // The final partial group is committed only when each queued insert still has its Mail
            // object, so positions keep matching in CommitMails.
            if (InsertsOperationsCache.Count > 0 && mailsList.Count == InsertsOperationsCache.Count)
            {
                //Execute Insert and Get Identity Ids for given query in Transaction mode
                string Errors = null;
                ulong[] objIds = null;
                object[] objMails = mailsList.ToArray();

                CommitMails(data, ref Errors, ref objIds, objMails);
                if (Errors != null)
                {
                    m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, Errors);
                    chunksStored = false;
                }
        
                mailsList.Clear();
                InsertsOperationsCache.Clear();
            }

            // A chunk that the service rejected makes the whole send report failure.
            retVal = objDataManager.UpdateSubjectReviewTabStatus(SubjectId, ReviewStatusNames.REVIEW_NOT_STARTED) && chunksStored;
            return retVal;
        }

        /// <summary>
        /// Executes the queued mail detail inserts in one transaction that returns their new ids,
        /// then queues per-reviewer and mail-data inserts for each id and executes them as a second
        /// transaction; errors carries any error text out to the caller.
        /// </summary>
        private void CommitMails(ReviewData data, ref string errors, ref UInt64[] ids, object[] mails)
        {
            // ids[count] is paired with mails[count] by position, so the ids must come back in the
            // same order as the queued inserts.
            errors = objDataManager.ExecuteInsertAndGetIdsInTranaction(InsertsOperationsCache.ToArray(), out ids);
            // The detail inserts are done, so they leave the cache before the second transaction.
            InsertsOperationsCache.Clear();
            
            // The second stage runs only when the first reported no error and returned ids;
            // otherwise errors keeps the first stage's message.
            if (errors == null && ids != null)
            {
                for (int count = 0; count < ids.Length; count++)
                {
                    // A zero id is skipped, and so is any id for which the reviewer entries could
                    // not be built; in transaction mode those entries are added to the queue here.
                    if (ids[count] != 0 && AddMailEnteryForEveryReviewer(ids[count], data.ReviewerIds))
                    {
                        SubjectDetailsDataVO objDtlDtaVO = new SubjectDetailsDataVO();
                        objDtlDtaVO.ItemID = ids[count];
                        objDtlDtaVO.ItemObj = mails[count];
                        InsertOperationParam insertOpParam = objDataManager.PrepareAddSubjectDetailDataVoQuery(objDtlDtaVO);
                        InsertsOperationsCache.Add(insertOpParam);
                    }
                }

                //Execute Add Mail Data and Mail Review Queries - 3
                errors = null;
                // Reviewer entries and mail data rows queued above now run together; the caller
                // clears the queue afterwards.
                objDataManager.ExecuteInsertTranaction(InsertsOperationsCache.ToArray(), out errors);
            }
        }

        /// <summary>
        /// Creates one review entry per reviewer for a stored mail item, each marked unread and
        /// important; returns false only when splitting or converting the ids throws.
        /// </summary>
        internal bool AddMailEnteryForEveryReviewer(ulong ItemId, string ReviewerIDs)
        {
            bool retVal = false;

            string CURRENT_METHOD = "AddMailEnteryForEveryReviewer";
            try
            {
                string[] ReviewerIDsList = ReviewerIDs.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (ReviewerIDsList != null)
                {
                    SubjectDetailsReviewVO objSubDtlVO;
                    InsertOperationParam insertOpParams;
                    for (int count = 0; count < ReviewerIDsList.Length; count++)
                    {
                        objSubDtlVO = new SubjectDetailsReviewVO();
                        objSubDtlVO.ItemID = ItemId;
                        objSubDtlVO.ReviewerID = Convert.ToUInt64(ReviewerIDsList[count]);
                        objSubDtlVO.ItemRead = false;
                        objSubDtlVO.Importance = true;
                        // In transaction mode nothing is written here; the entries wait in the
                        // shared queue until a caller executes it.
                        if (InsertInTransaction)
                        {
                            insertOpParams = objDataManager.PrepareAddSubjectDetailReviewVoQuery(objSubDtlVO);
                            InsertsOperationsCache.Add(insertOpParams);
                        }
                        else
                            objDataManager.AddSubjectDetailReviewVo(objSubDtlVO);
                    }
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Any exception from the data layer is logged and reported as false.
        /// </summary>
        public bool AddTechnicianComment(ulong SubjectID, ulong ReviewerID, string Comment)
        {
            try
            {
                return objDataManager.AddTechnicianComment(SubjectID, ReviewerID, Comment);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddTechnicianComment", ex);
                
            }
            return false;
        }

        /// <summary>
        /// Adds the sender's comment once for each reviewer id; returns true when all were written
        /// or queued.
        /// </summary>
        internal bool CreateEnteriesForSubjectReviewerComments(ulong SubjectID, string ReviewerIDs, string Comments)
        {
            bool retVal = false;

            string CURRENT_METHOD = "CreateEnteriesForSubjectReviewerComments";
            try
            {
                string[] ReviewerIDsList = ReviewerIDs.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (ReviewerIDsList != null)
                {
                    SubjectReviewCommentVO objSubRevVO;
                    InsertOperationParam insertOpParams;
                    ulong subRevId;
                    for (int count = 0; count < ReviewerIDsList.Length; count++)
                    {
                        objSubRevVO = new SubjectReviewCommentVO();
                        objSubRevVO.ReviewerID = Convert.ToUInt64(ReviewerIDsList[count]);
                        objSubRevVO.Comment = Comments;
                        // False marks these rows as posted by the sender, not by the reviewer.
                        objSubRevVO.CommentedByReviewer = false;
                        objSubRevVO.PostedOn = DateTime.Now;
                        objSubRevVO.SubjectID = SubjectID;
                        if (InsertInTransaction)
                        {
                            insertOpParams = objDataManager.PrepareAddSubjectReviewCommentsVOQuery(objSubRevVO);
                            InsertsOperationsCache.Add(insertOpParams);
                        }
                        else
                        {
                            // In direct mode a zero id stops the loop and returns false, leaving
                            // the rows already written for earlier reviewers in place.
                            subRevId = objDataManager.AddSubjectReviewCommentsVO(objSubRevVO);
                            if (subRevId == 0)
                                return retVal;
                        }
                    }
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Creates one review-status row per reviewer id for a new subject, each starting as
        /// REVIEW_PENDING.
        /// </summary>
        internal bool CreateEnteriesForSubjectReviews(ulong SubjectID, string ReviewerIDs)
        {
            bool retVal = false;

            string CURRENT_METHOD = "CreateEnteriesForSubjectReviews";
            try
            {
                string[] ReviewerIDsList = ReviewerIDs.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                if (ReviewerIDsList != null)
                {
                    SubjectReviewVO objSubRevVO;
                    InsertOperationParam insertOpParams;
                    ulong subjcetreviewid;
                    for (int count = 0; count < ReviewerIDsList.Length; count++)
                    {
                        objSubRevVO = new SubjectReviewVO();
                        objSubRevVO.ReviewerID = Convert.ToUInt64(ReviewerIDsList[count]);
                        objSubRevVO.LastUpdate = DateTime.Now;
                        objSubRevVO.SubjectID = SubjectID;
                        objSubRevVO.Status = ReviewStatusNames.REVIEW_PENDING.ToString();
                        if (InsertInTransaction)
                        {
                            insertOpParams = objDataManager.PrepareAddSubjectReviewVOQuery(objSubRevVO);
                            InsertsOperationsCache.Add(insertOpParams);
                        }
                        else
                        {
                            // A zero id in direct mode returns false at once; rows already added
                            // for earlier reviewers stay stored.
                            subjcetreviewid = objDataManager.AddSubjectReviewVO(objSubRevVO);
                            if (subjcetreviewid == 0)
                                return retVal;
                        }
                    }
                    retVal = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CURRENT_METHOD, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Raises eReviewerFound for each reviewer of a subject, from the cached V_USERS table when
        /// this subject is open, otherwise by first querying the reviewer ids and then their
        /// details.
        /// </summary>
        public void GetReviewersDetailsForSubjectID(ulong SubjectID)
        {
            List<ulong> lstReviewerIDs = new List<ulong>();
            try
            {
                DataTable dtReviewerIDs = null;
                DataTable dtReviewerDetails;
                // The cached table is used only when this subject is current and the set holds a
                // table of that name; otherwise the two-step query below runs.
                if (CurrentSubjectID == SubjectID && OpenReviewDataSet.Tables.Contains("V_USERS"))
                {
                    dtReviewerDetails = OpenReviewDataSet.Tables["V_USERS"];
                    ProcessReviewerDataTable(dtReviewerDetails);
                }
                else
                {
                    dtReviewerIDs = objDataManager.GetReviewersForSubjectID(SubjectID);
                    if (dtReviewerIDs != null && dtReviewerIDs.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtReviewerIDs.Rows)
                        {
                            lstReviewerIDs.Add(Convert.ToUInt64(dr["REVIEWER_ID"]));
                        }

                        // The full user records are fetched in one call for the whole id list
                        // collected above.
                        dtReviewerDetails = objDataManager.GetReviewerDetailsForGivenReviewerIDs(lstReviewerIDs);
                        if (dtReviewerDetails != null)
                        {
                            UserVO objReviewerVO;
                            foreach (DataRow dr in dtReviewerDetails.Rows)
                            {
                                objReviewerVO = new UserVO();
                                objReviewerVO.Address = Convert.ToString(dr["ADDRESS"]);
                                objReviewerVO.ContactNo = Convert.ToString(dr["CONTACT_NO"]);
                                objReviewerVO.CustID = Convert.ToUInt64(dr["CUST_ID"]);
                                objReviewerVO.DisplayName = Convert.ToString(dr["DISPLAY_NAME"]);
                                objReviewerVO.EmailID = Convert.ToString(dr["EMAIL_ID"]);
                                objReviewerVO.IsActive = Convert.ToBoolean(dr["IS_ACTIVE"]);
                                objReviewerVO.UserID = Convert.ToUInt64(dr["USER_ID"]);
                                objReviewerVO.UserName = Convert.ToString(dr["USER_NAME"]);
                                objReviewerVO.UserPass = Convert.ToString(dr["USER_PASS"]);
                                objReviewerVO.UserRoleID = Convert.ToUInt64(dr["ROLE_ID"]);
                                if (_eReviewerFound != null)
                                {
                                    _eReviewerFound(objReviewerVO);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Both an empty and a null id table end here, logged as an error with the
                        // subject id and no events raised.
                        m_objLogFile.LogError(CLASS_NAME, "GetReviewersDetailsForSubjectID",
                            "unable to find reviewers for subjectID:'" + SubjectID + "'");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReviewersDetailsForSubjectID", ex);
            }
        }

        /// <summary>
        /// Fetches the user records for a given id list and raises eReviewerFound for each through
        /// ProcessReviewerDataTable; errors are logged.
        /// </summary>
        private void GetReviewerDetailsForGivenReviewerIDs(List<ulong> ReviewerIDs)
        {
            try
            {
                DataTable dtReviewerDetails = null;
                dtReviewerDetails = objDataManager.GetReviewerDetailsForGivenReviewerIDs(ReviewerIDs);
                ProcessReviewerDataTable(dtReviewerDetails);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReviewerDetailsForGivenReviewerIDs", ex);
            }
        }

        /// <summary>
        /// Maps each user row to a UserVO and raises eReviewerFound; a null table raises nothing,
        /// and a conversion error propagates to the caller's catch and stops the remaining rows.
        /// </summary>
        private void ProcessReviewerDataTable(DataTable tab)
        {
            if (tab != null)
            {
                UserVO objReviewerVO;
                foreach (DataRow dr in tab.Rows)
                {
                    objReviewerVO = new UserVO();
                    objReviewerVO.Address = Convert.ToString(dr["ADDRESS"]);
                    objReviewerVO.ContactNo = Convert.ToString(dr["CONTACT_NO"]);
                    objReviewerVO.CustID = Convert.ToUInt64(dr["CUST_ID"]);
                    objReviewerVO.DisplayName = Convert.ToString(dr["DISPLAY_NAME"]);
                    objReviewerVO.EmailID = Convert.ToString(dr["EMAIL_ID"]);
                    objReviewerVO.IsActive = Convert.ToBoolean(dr["IS_ACTIVE"]);
                    objReviewerVO.UserID = Convert.ToUInt64(dr["USER_ID"]);
                    objReviewerVO.UserName = Convert.ToString(dr["USER_NAME"]);
                    objReviewerVO.UserPass = Convert.ToString(dr["USER_PASS"]);
                    objReviewerVO.UserRoleID = Convert.ToUInt64(dr["ROLE_ID"]);

                    if (_eReviewerFound != null)
                    {
                        _eReviewerFound(objReviewerVO);
                    }
                }
            }
        }

        /// <summary>
        /// Same as the two-argument overload with refresh false.
        /// </summary>
        public void GetAllReviewersStatusForSubjectID(ulong SubjectID)
        {
            GetAllReviewersStatusForSubjectID(SubjectID, false);
        }

        /// <summary>
        /// Raises eReviewerStatusFound for each reviewer's status on a subject; refresh true always
        /// queries the data layer instead of the cache.
        /// </summary>
        public void GetAllReviewersStatusForSubjectID(ulong SubjectID, bool refresh)
        {
            try
            {
                DataTable dtReviewerStatus = null;
                if (CurrentSubjectID == SubjectID && !refresh)
                {
                    // Reading a missing table by name from the collection yields null, which leads
                    // to the logged message below rather than an exception.
                    dtReviewerStatus = OpenReviewDataSet.Tables["V_SUBJECT_REVIEW"];
                }
                else
                    dtReviewerStatus = objDataManager.GetAllReviewersStatusForSubjectID(SubjectID);
                // Both a null table and one without rows are logged as having no reviewers.
                if (dtReviewerStatus != null && dtReviewerStatus.Rows.Count > 0)
                {
                    SubjectReviewVO objReviewer;
                    foreach (DataRow dr in dtReviewerStatus.Rows)
                    {
                        objReviewer = new SubjectReviewVO();
                        objReviewer.ReviewerID = Convert.ToUInt64(dr["REVIEWER_ID"]);
                        objReviewer.Status = Convert.ToString(dr["STATUS"]);
                        objReviewer.SubjectID = Convert.ToUInt64(dr["SUBJECT_ID"]);
                        if (_eReviewerStatusFound != null)
                        {
                            _eReviewerStatusFound(objReviewer);
                        }
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetAllReviewersStatusForSubjectID",
                            "no reviewer found for SubjectID:'" + SubjectID + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllReviewersStatusForSubjectID", ex);
            }
        }

        /// <summary>
        /// Builds a mail detail record from a row of the caller's mail table, whose columns use
        /// their own names such as MailFrom and Recipient; the caller fills UniqueID and HasAttach
        /// afterwards.
        /// </summary>
        private SubjectDetailVO GetSubjectDetailVo(ulong SubjectId, DataRow row)
        {
            SubjectDetailVO objMail = new SubjectDetailVO();
            objMail.FromAddr = Convert.ToString(row["MailFrom"]);
            objMail.MailSize = Convert.ToUInt64(row["Size"]);
            objMail.MailSubject = Convert.ToString(row["Subject"]);
            objMail.ReceivedOn = Convert.ToDateTime(row["Received"]);
            objMail.SentOn = Convert.ToDateTime(row["Sent"]);
            objMail.SubjectID = SubjectId;
            objMail.ToAddr = Convert.ToString(row["Recipient"]);
            return objMail;
        }

        #endregion

        #region Grid Sorting Function
        /// <summary>
        /// This function is used to sort the datatable based on the given column name and type(ASC/DESC)
        /// </summary>
        private DataTable SortDTByColumn(DataTable dtToSort,  string SortColumnName, SortType objSortType)
        {
            DataTable dtReturn = null;

            try
            {
                // Null or row-less tables come back unchanged, so callers still need their own
                // null and empty checks.
                if (dtToSort != null && dtToSort.Rows.Count > 0)
                {
                    DataView tempDataView = new DataView(dtToSort);
                    // For column IMPORTANCE and SortType.DESC the expression is "IMPORTANCE DESC".
                    tempDataView.Sort = SortColumnName + " " + objSortType;
                    // ToTable returns a new table in sorted order; the input table's row order is
                    // left unchanged.
                    dtReturn = tempDataView.ToTable();
                }
                else
                {
                    dtReturn = dtToSort;
                }
            }
            catch (Exception ex)
            {
                // On a sort failure, such as a column name the table does not have, the caller
                // gets the unsorted input back.
                dtReturn = dtToSort;
                m_objLogFile.LogError(CLASS_NAME, "SortDTByColumn", ex);
            }
            finally
            {
                dtToSort = null;
                SortColumnName = null;
            }
            return dtReturn;
        }

        #endregion

        /// <summary>
        /// Starts with no open subject, an empty insert queue and direct writes, so SendForReview
        /// uses the one-call-at-a-time path unless InsertInTransaction is set.
        /// </summary>
        public MailXaminerAmazonReviewer()
        {
            m_objLogFile = new Logger.ExceptionLogger("MailXaminerAmazonReviewer");
            CLASS_NAME = "MailXaminerAmazonReviewer";
            objDataManager = new DataManager();
            OpenReviewDataSet = null;
            CurrentSubjectID = 0;
            InsertsOperationsCache = new List<InsertOperationParam>();
            InsertInTransaction = false;
        }
    }
}
