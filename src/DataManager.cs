/*
 * Wraps a review-service proxy in client-side helpers that log in a technician, then read and
 * write cases, subjects, mail items, reviewer assignments and review comments. Each helper builds
 * field lists, filters or field/value arrays and passes them to the service's Search, Add,
 * AddAndGetID, Update or transaction calls. Login must succeed first: it stores the credentials
 * and the matched user's IDs, every later service call sends those stored credentials, and many
 * filter on the stored customer or user ID. The Prepare methods only build SelectOperationParam or
 * InsertOperationParam objects; their paired methods send them one at a time, and the same types
 * are what the batched Execute methods take. Most members log service error strings and caught
 * exceptions instead of throwing, so callers see failure only as a null table, a zero ID or false.
 */
using Logger;
using MailXaminerAmazonReviewerClient.AmazonReviewerService;
using PrinoVexReviewUtil;
using System;
using System.Collections.Generic;
using System.Data;

namespace MailXaminerAmazonReviewerClient
{
    /// <summary>
    /// Holds one session's state: a single service proxy plus the credentials and user IDs captured
    /// by Login. All query methods read that state, so one instance serves one logged-in user.
    /// </summary>
    class DataManager
    {
        /// <summary>
        /// Receives every error message and caught exception from the members below; each entry is
        /// tagged with CLASS_NAME and the calling method's tag.
        /// </summary>
        public ExceptionLogger m_objLogFile;
        /// <summary>
        /// Set once in the constructor and passed as the source name on every log entry.
        /// </summary>
        string CLASS_NAME;
        /// <summary>
        /// The one proxy used by every service call in this class; it is created in the constructor
        /// and never replaced.
        /// </summary>
        ReviewServiceClient objClient;
        /// <summary>
        /// Null until Login finds a matching user. Every later call sends its Username and
        /// Password, so calling those members first dereferences null; most catch and log that, but
        /// the two Execute insert methods let it escape.
        /// </summary>
        Credentials LoginDetails;
        /// <summary>
        /// Filled by Login from the first matching row; CustID scopes reviewer, case-lookup and
        /// case-creation calls, and UserID scopes the subject list to the current technician.
        /// </summary>
        internal UserVO userDetails;

        /// <summary>
        /// Returns null until a Login call has found a matching user row.
        /// </summary>
        internal UserVO GetLoggedInUserDetails()
        {
            return userDetails;
        }

        /// <summary>
        /// Checks the user name and password against the user view, accepting only rows whose role
        /// is Technician, and on a match stores the credentials and user IDs for every later call.
        /// Returns true only when at least one row came back and all three conversions succeeded; a
        /// service error message alone is logged but does not by itself make the result true or
        /// false.
        /// </summary>
        internal bool Login(Credentials cred)
        {
            // Stays false on every path except the one that finds a row and converts all its
            // columns.
            bool isNoError = false;
            string ClientTag = "Login";
            try
            {
                // Only these four columns are requested; just CUST_ID, USER_ID and DISPLAY_NAME
                // are read back below.
                string[] fieldsList = { "USER_ID", "DISPLAY_NAME", "ROLE_NAME", "CUST_ID" };
                Filter filter1 = new Filter(); 
                filter1.FieldName = "USER_NAME";
                filter1.Operator = AmazonReviewerService.Operator.EQUALTO;
                filter1.Value = cred.Username;

                Filter filter2 = new Filter();
                filter2.FieldName = "USER_PASS";
                filter2.Operator = AmazonReviewerService.Operator.EQUALTO;
                filter2.Value = cred.Password;

                Filter filter3 = new Filter(); 
                filter3.FieldName = "ROLE_NAME";
                filter3.Operator = AmazonReviewerService.Operator.EQUALTO;
                // The enum member's name is the text compared against ROLE_NAME, so a user with
                // the right name and password but another role yields no rows and the login fails.
                filter3.Value = RoleNames.Technician.ToString();

                // All three filters must be sent together; none of them sets Conjunction, so how
                // they are joined is left to the filter type's default.
                Filter[] filter = new Filter[3] {filter1, filter2, filter3};
                string errorMessage = null;
                // This call passes the credentials being tested, not LoginDetails, since those are
                // not stored until the search succeeds.
                DataTable dataTable = objClient.Search(out errorMessage, cred.Username, cred.Password, "V_USERS", fieldsList, filter, null, 0 ,0);
                // A non-empty message is only logged; the row check below still decides the
                // result.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }
                // Duplicate matching users are not treated as an error: only the first row is
                // used. Example: two rows back means the first row's IDs are kept and Login
                // returns true.
                if (dataTable != null && dataTable.Rows.Count > 0)
                {
                    // Stored before the conversions below, and only on a match, so a failed login
                    // leaves any earlier session's credentials in place.
                    LoginDetails = cred;
                    userDetails = new UserVO();
                    // Convert.ToUInt64 throws on a DBNull or non-numeric cell; the catch below
                    // then logs it and Login returns false.
                    userDetails.CustID = Convert.ToUInt64(dataTable.Rows[0]["CUST_ID"]);
                    userDetails.UserID = Convert.ToUInt64(dataTable.Rows[0]["USER_ID"]);
                    userDetails.DisplayName = Convert.ToString(dataTable.Rows[0]["DISPLAY_NAME"]);
                  
                    isNoError = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return isNoError;
        }

        /// <summary>
        /// Sends several select requests in one service call, typically built by the Prepare query
        /// methods, and returns the service's DataSet. Returns null when an exception is caught; a
        /// non-empty service message is logged while whatever DataSet came back is still returned.
        /// </summary>
        internal DataSet ExecuteSelectTransaction(SelectOperationParam[] pars)
        {
            DataSet result = null;
            try
            {
                string errorMessage = null;
                // The order of tables in the result follows whatever the service returns for the
                // order of pars; this method does not reorder them.
                result = objClient.SelectQueryTransaction(out errorMessage, LoginDetails.Username, LoginDetails.Password,pars);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, "ExecuteSelectTransaction", "ErrorMessage:'" + errorMessage + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExecuteSelectTransaction", ex);
            }
            return result;
        }

        /// <summary>
        /// Inserts several rows in one service transaction and hands back the new IDs through Ids
        /// and the service's error text as the return value. It has no try/catch, so proxy
        /// exceptions, and a NullReferenceException before Login, reach the caller instead of the
        /// log.
        /// </summary>
        internal string ExecuteInsertAndGetIdsInTranaction(InsertOperationParam[] pars, out UInt64[] Ids)
        {
            Ids = null;
            string retVal = null;
            // Ids is set to null first so it is assigned on every path; the service call then
            // overwrites both out values.
            objClient.AddAndGetIDsInTransaction(out Ids,out retVal, LoginDetails.Username, LoginDetails.Password, pars);
            return retVal; 

        }
        /// <summary>
        /// Inserts several rows in one service transaction and returns the service's error text,
        /// which is the same string placed in Errors. Like the ID variant, it lets exceptions reach
        /// the caller.
        /// </summary>
        internal string ExecuteInsertTranaction(InsertOperationParam[] pars, out string Errors)
        {

            Errors = null;
            // Errors is the only result channel here; a null or empty string is what a caller
            // should read as success.
            objClient.AddInTransaction(out Errors, LoginDetails.Username, LoginDetails.Password, pars);
            return Errors;
        }

        /// <summary>
        /// Posts a comment as the reviewer side of a subject's conversation; it differs from
        /// AddTechnicianComment only in the COMMENT_BY_REV flag. Returns true only when Add returns
        /// an empty or null message.
        /// </summary>
        internal bool AddReviewerComment(UInt64 SubjectID, UInt64 ReviewerID, string Comment)
        {
            bool retVal = false;
            try
            {
                // The five fields are SUBJECT_ID, REVIEWER_ID, COMMENT_BY_REV, POSTED_ON and
                // COMMENT.
                FieldValues[] fValues = new FieldValues[5];
                fValues[0] = new FieldValues();
                fValues[0].FieldName = "SUBJECT_ID";
                fValues[0].Value = SubjectID;
                fValues[1] = new FieldValues();
                fValues[1].FieldName = "REVIEWER_ID";
                fValues[1].Value = ReviewerID;
                fValues[2] = new FieldValues();
                fValues[2].FieldName = "COMMENT_BY_REV";
                // 1 marks the comment as written by the reviewer; AddTechnicianComment writes 0
                // into the same column, which is how the two authors are told apart when comments
                // are read back.
                fValues[2].Value = 1;
                fValues[3] = new FieldValues();
                fValues[3].FieldName = "POSTED_ON";
                // The timestamp comes from the client machine's local clock at the moment of
                // posting, not from the service.
                fValues[3].Value = DateTime.Now;
                fValues[4] = new FieldValues();
                fValues[4].FieldName = "COMMENT";
                fValues[4].Value = Comment;
             
                // Add returns only an error string; no new ID is requested for this row.
                string errorMessage = objClient.Add(LoginDetails.Username, LoginDetails.Password, "TBL_SUBJECT_REVIEW_COMMENTS", fValues);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, "AddReviewerComment", "ErrorMessage:'" + errorMessage + "'");
                }
                else
                    retVal = true;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddReviewerComment", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the subjects of a named case that belong to the logged-in technician. Returns
        /// null when the case name is not found for this customer, when the search fails, or on an
        /// exception.
        /// </summary>
        internal DataTable GetSubjects(string CaseName)
        {
            DataTable dt = null;
            string ClientTag = "GetSubjects";
            try
            {
                // The case name is resolved to an ID within the current customer first, since
                // subjects are stored by CASE_ID.
                UInt64 caseId =  TryGetCaseId(CaseName);
                // 0 is TryGetCaseId's value for "not found or failed". Example: an unknown name
                // gives 0 here, so null is returned without searching subjects.
                if (caseId == 0) return dt;
                string[] fieldsList = { "SUBJECT_ID", "SUBJECT", "CASE_ID", "CREATION_TIME", "REV_IDS", "TECH_ID" };
                Filter[] fl = new Filter[2];
                fl[0] = new Filter();
                fl[0].FieldName = "CASE_ID";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[0].Value = caseId;
                // AND is set only on the first filter, joining it to the TECH_ID filter that
                // follows; the last filter has no successor to join.
                fl[0].Conjunction = Conjunction.AND;
                fl[1] = new Filter();
                fl[1].FieldName =  "TECH_ID";
                fl[1].Operator = AmazonReviewerService.Operator.EQUALTO;
                // Limits results to subjects created by the current technician, so another
                // technician's subjects in the same case are not returned.
                fl[1].Value = userDetails.UserID;

                string errorMessage = null;
                // A service error is logged and dt is returned as the service gave it, which may
                // be null.
                dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, "TBL_SUBJECT", fieldsList, fl, null, 0, 0);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }

            return dt;
        }

        /// <summary>
        /// Builds, without calling the service, the select for every mail item stored under one
        /// subject; GetMails sends it alone, and it can also be put in an ExecuteSelectTransaction
        /// batch.
        /// </summary>
        internal SelectOperationParam PrepareGetMailQuery(UInt64 SubjectID)
        {
            string ClientTag = "PrepareGetMailQuery";
            SelectOperationParam retVal = new SelectOperationParam();
            try
            {
                // This column set is what callers of GetMails receive, including ITEM_ID, which
                // links each mail to its stored data and its reviewer status rows.
                string[] fieldsList = {"SUBJECT_ID","UNIQUE_ID", "TO_ADDRS", "SENT_ON",  "RECEIVED_ON", "MAIL_SUBJECT", "MAIL_SIZE", "ITEM_TYPE","ITEM_ID", "HAS_ATTACH","FROM_ADDR"};
                Filter[] fl = new Filter[1];

                fl[0] = new Filter();
                fl[0].FieldName = "SUBJECT_ID";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[0].Value = SubjectID;
                retVal.FieldsList = fieldsList;
                retVal.FilterCondition = fl;
                // On an exception the partly filled object is still returned, so its TargetObject
                // or filters may be null.
                retVal.TargetObject = "TBL_SUBJECT_DETAILS";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the mail items of one subject by running the prepared query through Search.
        /// Returns null on an exception; a service error is logged.
        /// </summary>
        internal DataTable GetMails(UInt64 SubjectID)
        {
            DataTable dt = null;
            string ClientTag = "GetSubjects";
            try
            {
                // Reusing the Prepare method keeps this single call and any batched version of the
                // query identical.
                SelectOperationParam selQuery = PrepareGetMailQuery(SubjectID);
                string errorMessage = null;
                dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, selQuery.TargetObject, selQuery.FieldsList,
                    selQuery.FilterCondition, null, 0, 0);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return dt;
        }

        /// <summary>
        /// Returns the active reviewers of the logged-in user's customer, with contact columns;
        /// null on an exception.
        /// </summary>
        internal DataTable GetReviewers()
        {
            DataTable dt = null;
            string ClientTag = "GetReviewers";
            try
            {
                string[] fieldsList = { "DISPLAY_NAME", "CONTACT_NO", "USER_ID", "ADDRESS", "EMAIL_ID" };
                
                Filter[] fl = new Filter[3];
                fl[0] = new Filter();
                fl[0].FieldName = "CUST_ID";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                // Reviewers are looked up only inside the logged-in user's customer.
                fl[0].Value = userDetails.CustID;
                fl[1] = new Filter();
                fl[1].FieldName = "ROLE_NAME";
                fl[1].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[1].Value = RoleNames.Reviewer.ToString();
                fl[2] = new Filter();
                fl[2].FieldName = "IS_ACTIVE";
                fl[2].Operator = AmazonReviewerService.Operator.EQUALTO;
                // The active flag is sent as a signed byte with value 1 rather than as an int, so
                // the filter value carries that type.
                fl[2].Value = Convert.ToSByte(1);

                string errorMessage = null;
                dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, "V_USERS", fieldsList, fl, null, 0, 0);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return dt;
        }

        /// <summary>
        /// Builds a select for the user-view rows of the given IDs, one EQUALTO filter per ID. For
        /// a null or empty list the filter array stays null and only the field list and target are
        /// set.
        /// </summary>
        internal SelectOperationParam PrepareGetReviewerDetailsForGivenReviewerIDsQuery(List<UInt64> ReviewerIDs)
        {
            string ClientTag = "PrepareGetReviewerDetailsForGivenReviewerIDsQuery";
            SelectOperationParam retVal = new SelectOperationParam();
            AmazonReviewerService.Filter[] fl = null;
            try
            {

                string[] fieldsList = { "ADDRESS", "CONTACT_NO", "CUST_ID", "DISPLAY_NAME", "EMAIL_ID", "IS_ACTIVE", "USER_ID",
                                        "USER_NAME", "USER_PASS", "ROLE_ID", "ROLE_DESC", "ROLE_NAME" };
                // Without this guard an empty list would produce a zero-length filter array; here
                // it leaves FilterCondition null instead.
                if (ReviewerIDs != null && ReviewerIDs.Count > 0)
                {
                     fl = new Filter[ReviewerIDs.Count];
                   for(int count=0; count<ReviewerIDs.Count;count++)
                   {
                        Filter filter = new Filter();
                        filter.FieldName = "USER_ID";
                        filter.Value = ReviewerIDs[count];
                        filter.Operator = AmazonReviewerService.Operator.EQUALTO;
                        // Each filter is marked OR so a row matching any of the listed IDs
                        // qualifies. Example: IDs 7 and 9 give USER_ID=7 OR USER_ID=9, and a
                        // reviewer appears once per matching row.
                        filter.Conjunction = Conjunction.OR;
                        fl[count] = filter;
                   }
                }
                retVal.FieldsList = fieldsList;
                // Null when no IDs were given; GetReviewerDetailsForGivenReviewerIDs never sends
                // that case because it checks the list first.
                retVal.FilterCondition = fl;
                retVal.TargetObject = "V_USERS";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the user-view rows for the given reviewer IDs. A null or empty list is logged
        /// and yields null without calling the service.
        /// </summary>
        internal DataTable GetReviewerDetailsForGivenReviewerIDs(List<ulong> ReviewerIDs)
        {
            DataTable dt = null;
            try
            {
                // This check is what keeps a filterless search, which the Prepare method would
                // otherwise build, from being sent.
                if (ReviewerIDs != null && ReviewerIDs.Count > 0)
                {
                    SelectOperationParam selQuery = PrepareGetReviewerDetailsForGivenReviewerIDsQuery(ReviewerIDs);
                    string errorMessage = null;
                    dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, selQuery.TargetObject, selQuery.FieldsList,
                        selQuery.FilterCondition, null, 0, 0);
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetReviewerDetailsForGivenReviewerIDs", "ErrorMessage:'" + errorMessage + "'");
                    }
                }
                else
                {
                    // Logged through LogError although no exception occurred, so an empty list
                    // shows in the error log.
                    m_objLogFile.LogError(CLASS_NAME, "GetReviewerDetailsForGivenReviewerIDs", "ReviewerIDs list is either null or there are no entries.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReviewerDetailsForGivenReviewerIDs", ex);
            }
            return dt;
        }

        /// <summary>
        /// Builds the select for all comments on one subject, from any author, without calling the
        /// service; GetReviewComments(SubjectID) sends it.
        /// </summary>
        internal SelectOperationParam PrepareGetReviewCommentsQuery(UInt64 SubjectID)
        {
            string ClientTag = "PrepareGetMailQuery";
            SelectOperationParam retVal = new SelectOperationParam();
            try
            {
                string[] fieldsList = { "SUBJECT_REVIEW_COMMENTS_ID", "COMMENT", "REVIEWER_ID", "POSTED_ON", "COMMENT_BY_REV" };
                Filter[] fl = new Filter[1];

                fl[0] = new Filter();
                fl[0].FieldName = "SUBJECT_ID";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[0].Value = SubjectID;
                retVal.FieldsList = fieldsList;
                retVal.FilterCondition = fl;
                retVal.TargetObject = "TBL_SUBJECT_REVIEW_COMMENTS";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }

            return retVal;
        }

        /// <summary>
        /// Returns every comment on a subject, reviewer and technician alike; COMMENT_BY_REV in
        /// each row tells which side wrote it. Null on an exception.
        /// </summary>
        internal DataTable GetReviewComments(UInt64 SubjectID)
        {
            DataTable dt = null;
            string ClientTag = "GetReviewComments";
            try
            {
                SelectOperationParam selQuery = PrepareGetReviewCommentsQuery(SubjectID);
                string errorMessage = null;
                dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, selQuery.TargetObject, selQuery.FieldsList,
                    selQuery.FilterCondition, null, 0, 0);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return dt;
        }

        /// <summary>
        /// Returns only the comments of one subject tagged with one reviewer ID; unlike the
        /// one-argument overload it builds its filters inline instead of through a Prepare method.
        /// </summary>
        internal DataTable GetReviewComments(UInt64 SubjectID, UInt64 ReviewerID)
        {
            DataTable dt = null;
            string ClientTag = "GetReviewComments";
            try
            {
                string[] fieldsList = { "SUBJECT_REVIEW_COMMENTS_ID", "COMMENT", "REVIEWER_ID", "POSTED_ON", "COMMENT_BY_REV" };
                Filter[] fl = new Filter[2];
                fl[0] = new Filter();
                fl[0].FieldName = "SUBJECT_ID";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[0].Value = SubjectID;
                fl[1] = new Filter();
                fl[1].FieldName = "REVIEWER_ID";
                fl[1].Operator = AmazonReviewerService.Operator.EQUALTO;
                // Neither filter sets Conjunction, so the pairing of SUBJECT_ID and REVIEWER_ID
                // relies on the filter type's default.
                fl[1].Value = ReviewerID;

                string errorMessage = null;
                dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, "TBL_SUBJECT_REVIEW_COMMENTS", fieldsList, fl, null, 0, 0);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }

            return dt;
        }
        /// <summary>
        /// Builds the select of each reviewer's STATUS for one subject from the subject-review
        /// view; GetAllReviewersStatusForSubjectID sends it.
        /// </summary>
        internal SelectOperationParam PrepareGetAllReviewersStatusForSubjectIDQuery(UInt64 SubjectID)
        {
            string ClientTag = "PrepareGetAllReviewersStatusForSubjectID";
            SelectOperationParam retVal = new SelectOperationParam();
            AmazonReviewerService.Filter[] fl = null;
            try
            {

                string[] fieldsList = { "SUBJECT_ID", "REVIEWER_ID", "STATUS" };
                fl = new Filter[1];
                fl[0] = new Filter();
                fl[0].FieldName = "SUBJECT_ID";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[0].Value = SubjectID;

                retVal.FieldsList = fieldsList;
                retVal.FilterCondition = fl;
                // One row per reviewer assigned to the subject is what callers of the status query
                // receive, keyed by REVIEWER_ID.
                retVal.TargetObject = "V_SUBJECT_REVIEW";
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Runs the prepared status query for one subject; null on an exception, with service
        /// errors logged.
        /// </summary>
        internal DataTable GetAllReviewersStatusForSubjectID(UInt64 SubjectID)
        {
            DataTable dt = null;
            try
            {
                string errorMessage = null;
                SelectOperationParam selQuery = PrepareGetAllReviewersStatusForSubjectIDQuery(SubjectID);
                dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, selQuery.TargetObject, selQuery.FieldsList,
                    selQuery.FilterCondition, null, 0,0);
               
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetAllReviewersStatusForSubjectID", "ErrorMessage:'" + errorMessage + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllReviewersStatusForSubjectID", ex);
            }
            return dt;
        }
        /// <summary>
        /// Returns only the REVIEWER_ID column for a subject's assigned reviewers, from the same
        /// view the status query reads.
        /// </summary>
        internal DataTable GetReviewersForSubjectID(UInt64 SubjectID)
        {
            Filter[] fl = null;
            DataTable dt = null;
            try
            {
                // A single column keeps the result small when only the IDs are needed, for example
                // to feed GetReviewerDetailsForGivenReviewerIDs.
                string[] fieldsList = { "REVIEWER_ID" };
                fl = new Filter[1];
                fl[0] = new Filter();
                fl[0].FieldName = "SUBJECT_ID";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[0].Value = SubjectID;
                string errorMessage = null;
                dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, "V_SUBJECT_REVIEW", fieldsList, fl, null, 0, 0);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetReviewersForSubjectID", "ErrorMessage:'" + errorMessage + "'");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReviewersForSubjectID", ex);
            }
            return dt;
        }
        /// <summary>
        /// Returns, for one mail item of a subject, every reviewer's IMPORTANCE and ITEM_READ
        /// values, one row per reviewer.
        /// </summary>
        internal DataTable GetMailImportanceStatusDetails(UInt64 SubjectID, string UniqueID)
        {
            Filter[] fl = null;
            DataTable dt = null;
            try
            {
                string[] fieldsList = { "SUBJECT_ID","REVIEWER_ID","IMPORTANCE", "ITEM_READ" };
                fl = new Filter[2];
                fl[0] = new Filter();
                fl[0].FieldName = "SUBJECT_ID";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[0].Value = SubjectID;
                // AND joins the subject filter to the UNIQUE_ID filter that follows, so a
                // UNIQUE_ID is matched only within the given subject.
                fl[0].Conjunction = Conjunction.AND;
                fl[1] = new Filter();
                fl[1].FieldName = "UNIQUE_ID";
                fl[1].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[1].Value = UniqueID;
                string errorMessage = null;
                dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, "V_SUBJECT_DETAILS_REVIEW", fieldsList, fl, null, 0, 0);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetMailImportanceStatusDetails", "ErrorMessage:'" + errorMessage + "'");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailImportanceStatusDetails", ex);
            }
            return dt;
        }

        /// <summary>
        /// Looks up a case ID by name within the logged-in user's customer. Returns 0 when no row
        /// matches, when the search fails, or on an exception, so callers must treat 0 as "no
        /// case".
        /// </summary>
        internal UInt64 TryGetCaseId(string CaseName)
        {
            UInt64 retVal = 0;
            string ClientTag = "TryGetCaseId";
            try
            {
                string[] fieldsList = { "CASE_ID" };
                // Case names are matched per customer: the same name under another customer is not
                // found.
                Filter[] fl = new Filter[2];
                fl[0] = new Filter();
                fl[0].FieldName = "CASE_NAME";
                fl[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                fl[0].Value = CaseName;
                fl[0].Conjunction = Conjunction.AND;
                fl[1] = new Filter();
                fl[1].FieldName = "CUST_ID";
                fl[1].Operator = AmazonReviewerService.Operator.EQUALTO;
                // Reads CustID from userDetails, so before Login this throws and the catch below
                // returns 0.
                fl[1].Value = userDetails.CustID;

                string errorMessage = null;
                DataTable dt = objClient.Search(out errorMessage, LoginDetails.Username, LoginDetails.Password, "TBL_CASE", fieldsList,fl, null, 0, 0);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }

                // If several cases share the name, only the first returned row's ID is used.
                if (dt != null && dt.Rows.Count > 0)
                {
                    DataRow row = dt.Rows[0];
                    retVal = Convert.ToUInt64(row["CASE_ID"]);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            
            return retVal;
        }

        /// <summary>
        /// Inserts a case row under the logged-in user's customer and returns the new ID that
        /// AddAndGetID writes to its out parameter. When an exception is caught before that write,
        /// the result is 0.
        /// </summary>
        internal UInt64 CreateCase(CaseVO Case)
        {
            UInt64 retVal = 0;
            string ClientTag = "CreateCase";
            try
            {
                FieldValues[] fValues = new FieldValues[4];
                // The loop and switch fill one slot per pass, so the array size, the loop bound
                // and the case labels must all change together when a field is added.
                for (int cnt = 0; cnt < 4; cnt++)
                {
                    fValues[cnt] = new FieldValues();

                    switch(cnt)
                    {
                        case 0:
                            fValues[cnt].FieldName = "CASE_NAME";
                            fValues[cnt].Value = Case.CaseName;
                            break;
                        case 1:
                            fValues[cnt].FieldName = "CASE_DESC";
                            fValues[cnt].Value = Case.CaseDesc;
                            break;
                        case 2:
                            fValues[cnt].FieldName = "CREATION_TIME";
                            fValues[cnt].Value = Case.CreationTime;
                            break;
                        case 3:
                            fValues[cnt].FieldName = "CUST_ID";
                            // The customer comes from the session, not from the CaseVO, so a case
                            // is always created under the logged-in user's customer.
                            fValues[cnt].Value = userDetails.CustID;
                            break;
                    }
                }
               
                // A non-empty message is logged, but retVal is still returned as the service set
                // it; callers should check it for 0.
                string errorMessage = objClient.AddAndGetID(out retVal, LoginDetails.Username, LoginDetails.Password, "TBL_CASE", fValues);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Inserts a subject row for a case and returns its new ID through AddAndGetID; 0 when an
        /// exception is caught first.
        /// </summary>
        internal UInt64 CreateSubject(SubjectVO subject)
        {
            UInt64 retVal = 0;
            string ClientTag = "CreateSubject";
            try
            {
                FieldValues[] fValues = new FieldValues[5];
                for (int cnt = 0; cnt < 5; cnt++)
                {
                    fValues[cnt] = new FieldValues();

                    switch (cnt)
                    {
                        case 0:
                            fValues[cnt].FieldName = "SUBJECT";
                            fValues[cnt].Value = subject.Subject;
                            break;
                        case 1:
                            fValues[cnt].FieldName = "CASE_ID";
                            fValues[cnt].Value = subject.CaseID;
                            break;
                        case 2:
                            fValues[cnt].FieldName = "CREATION_TIME";
                            fValues[cnt].Value = subject.CreationTime;
                            break;
                        case 3:
                            fValues[cnt].FieldName = "REV_IDS";
                            // REV_IDS and TECH_ID are written exactly as the SubjectVO holds them;
                            // this method does not format or check them.
                            fValues[cnt].Value = subject.RevIDs;
                            break;
                        case 4:
                            fValues[cnt].FieldName = "TECH_ID";
                            fValues[cnt].Value = subject.TechID;
                            break;
                    }
                }

                // Same result handling as CreateCase: errors are logged and retVal is returned as
                // the service left it.
                string errorMessage = objClient.AddAndGetID(out retVal, LoginDetails.Username, LoginDetails.Password, "TBL_SUBJECT", fValues);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Builds the insert for one mail item's metadata row without calling the service; it has
        /// no try/catch, so a null subjectDtl throws to the caller.
        /// </summary>
        internal InsertOperationParam PrepareAddSubjectDetailsVoQuery(SubjectDetailVO subjectDtl)
        {
            InsertOperationParam retVal = new InsertOperationParam();
            // Ten fields, one per loop pass; array size, loop bound and case labels must stay in
            // step.
            FieldValues[] fValues = new FieldValues[10];
            {
                 for (int cnt = 0; cnt < 10; cnt++)
                {
                fValues[cnt] = new FieldValues();
                switch (cnt)
                {
                   
                    case 0:
                        fValues[cnt].FieldName = "UNIQUE_ID";
                        fValues[cnt].Value = subjectDtl.UniqueID;
                        break;
                    case 1:
                        fValues[cnt].FieldName = "SUBJECT_ID";
                        fValues[cnt].Value = subjectDtl.SubjectID;
                        break;
                    case 2:
                        fValues[cnt].FieldName = "SENT_ON";
                        fValues[cnt].Value = subjectDtl.SentOn;                        
                        break;
                    case 3:
                        fValues[cnt].FieldName = "MAIL_SUBJECT";
                        fValues[cnt].Value = subjectDtl.MailSubject;
                        break;
                    case 4:
                        fValues[cnt].FieldName = "HAS_ATTACH";
                        fValues[cnt].Value = subjectDtl.HasAttach;
                        break;
                    case 5:
                        fValues[cnt].FieldName = "FROM_ADDR";
                        fValues[cnt].Value = subjectDtl.FromAddr;
                        break;
                    case 6:
                        fValues[cnt].FieldName = "TO_ADDRS";
                        fValues[cnt].Value = subjectDtl.ToAddr;
                        break;
                    case 7:
                        fValues[cnt].FieldName = "RECEIVED_ON";
                        fValues[cnt].Value = subjectDtl.ReceivedOn;
                        break;
                    case 8:
                        fValues[cnt].FieldName = "MAIL_SIZE";
                        fValues[cnt].Value = subjectDtl.MailSize;
                        break;
                    case 9:
                        fValues[cnt].FieldName = "ITEM_TYPE";
                        fValues[cnt].Value = subjectDtl.ItemType;
                        break;
                }
            }
                // Set after the loop, so the returned object always carries all ten filled
                // entries.
                retVal.FieldValueList = fValues;
                retVal.TargetObject = "TBL_SUBJECT_DETAILS";
            }
            return retVal;
        }


        /// <summary>
        /// Inserts one mail-item metadata row and returns the ID the service assigns; 0 when an
        /// exception is caught before the ID is written.
        /// </summary>
        internal UInt64 AddSubjectDetailsVo(SubjectDetailVO subjectDtl)
        {
            UInt64 retVal = 0;
            string ClientTag = "AddSubjectDetailsVo";
            try
            {
                InsertOperationParam p = PrepareAddSubjectDetailsVoQuery(subjectDtl);
                // The target table comes from the prepared object rather than being repeated here.
                string errorMessage = objClient.AddAndGetID(out retVal, LoginDetails.Username, LoginDetails.Password, p.TargetObject, p.FieldValueList);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Builds the insert that stores a mail item's binary object under its ITEM_ID; no service
        /// call is made.
        /// </summary>
        internal InsertOperationParam PrepareAddSubjectDetailDataVoQuery(SubjectDetailsDataVO subjectDtlData)
        {
            InsertOperationParam p = new InsertOperationParam();
            FieldValues[] fValues = new FieldValues[2];
            for (int cnt = 0; cnt < 2; cnt++)
            {
                switch (cnt)
                {
                    case 0:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "ITEM_ID";
                        fValues[cnt].Value = subjectDtlData.ItemID;
                        break;
                    case 1:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "ITEM_OBJ";
                        // The binary payload is passed through unchanged as the field value.
                        fValues[cnt].Value = subjectDtlData.ItemObjBin;
                        break;
                }
            }
            p.TargetObject = "TBL_SUBJECT_DETAILS_DATA";
            p.FieldValueList = fValues;
            return p;
        }

        internal bool AddSubjectDetailDataVo(SubjectDetailsDataVO subjectDtlData)
        {
            bool retVal = false;
            string ClientTag = "AddSubjectDetailDataVo";
            try
            {
                var p = PrepareAddSubjectDetailDataVoQuery(subjectDtlData);
                string errorMessage = objClient.Add(LoginDetails.Username, LoginDetails.Password, p.TargetObject, p.FieldValueList);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }
                else
                    retVal = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Builds the insert of one reviewer's read and importance flags for a mail item; no
        /// service call is made.
        /// </summary>
        internal InsertOperationParam PrepareAddSubjectDetailReviewVoQuery(SubjectDetailsReviewVO subjectDetailReview)
        {
            FieldValues[] fValues = new FieldValues[4];
            InsertOperationParam retVal = new InsertOperationParam();
            for (int cnt = 0; cnt < 4; cnt++)
            {
                fValues[cnt] = new FieldValues();
                switch (cnt)
                {
                    case 0:
                        fValues[cnt].FieldName = "ITEM_ID";
                        fValues[cnt].Value = subjectDetailReview.ItemID;
                        break;
                    case 1:
                        fValues[cnt].FieldName = "REVIEWER_ID";
                        fValues[cnt].Value = subjectDetailReview.ReviewerID;
                        break;
                    case 2:
                        fValues[cnt].FieldName = "ITEM_READ";
                        // Both flags go through Convert.ToInt32, so the service receives integers
                        // whatever type the VO exposes; a value Convert cannot turn into an Int32
                        // throws here, outside any catch.
                        fValues[cnt].Value = Convert.ToInt32(subjectDetailReview.ItemRead);
                        break;
                    case 3:
                        fValues[cnt].FieldName = "IMPORTANCE";
                        fValues[cnt].Value = Convert.ToInt32(subjectDetailReview.Importance);
                        break;
                }
            }
            retVal.FieldValueList = fValues;
            retVal.TargetObject = "TBL_SUBJECT_DETAILS_REVIEW";
            return retVal;
        }

        internal bool AddSubjectDetailReviewVo(SubjectDetailsReviewVO subjectDetailReview)
        {
            bool retVal = false;
            string ClientTag = "AddSubjectDetailReviewVo";
            try
            {
                var p = PrepareAddSubjectDetailReviewVoQuery(subjectDetailReview);
                string errorMessage = objClient.Add(LoginDetails.Username, LoginDetails.Password, p.TargetObject, p.FieldValueList);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }
                else
                    retVal = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }

            return retVal;
        }

        /// <summary>
        /// Builds the insert that assigns a reviewer to a subject with a status and last-update
        /// time; no service call is made.
        /// </summary>
        internal InsertOperationParam PrepareAddSubjectReviewVOQuery(SubjectReviewVO subjectReview)
        {
            FieldValues[] fValues = new FieldValues[4];
            InsertOperationParam p = new InsertOperationParam();
            for (int cnt = 0; cnt < 4; cnt++)
            {
                switch (cnt)
                {
                    case 0:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "SUBJECT_ID";
                        fValues[cnt].Value = subjectReview.SubjectID;
                        break;
                    case 1:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "REVIEWER_ID";
                        fValues[cnt].Value = subjectReview.ReviewerID;
                        break;
                    case 2:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "STATUS";
                        fValues[cnt].Value = subjectReview.Status;
                        break;
                    case 3:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "LAST_UPDATE";
                        fValues[cnt].Value = subjectReview.LastUpdate;
                        break;
                }
            }
            p.TargetObject = "TBL_SUBJECT_REVIEW";
            p.FieldValueList = fValues;
            return p;
        }

        /// <summary>
        /// Inserts one subject-reviewer assignment and returns its new ID; 0 when an exception is
        /// caught before the ID is written.
        /// </summary>
        internal UInt64 AddSubjectReviewVO(SubjectReviewVO subjectReview)
        {
            UInt64 retVal = 0;
            string ClientTag = "AddSubjectReviewVO";
            try
            {
                var p = PrepareAddSubjectReviewVOQuery(subjectReview);
                // Errors are logged only; retVal is returned as the service left it.
                string errorMessage = objClient.AddAndGetID(out retVal, LoginDetails.Username, LoginDetails.Password, p.TargetObject, p.FieldValueList);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }
         
        /// <summary>
        /// Builds a comment insert from a SubjectReviewCommentVO; unlike AddReviewerComment and
        /// AddTechnicianComment, the author flag and posting time come from the caller.
        /// </summary>
        internal InsertOperationParam PrepareAddSubjectReviewCommentsVOQuery(SubjectReviewCommentVO subjectReview)
        {
            FieldValues[] fValues = new FieldValues[5];
            InsertOperationParam retVal = new InsertOperationParam();
            for (int cnt = 0; cnt < 5; cnt++)
            {
                switch (cnt)
                {
                    case 0:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "SUBJECT_ID";
                        fValues[cnt].Value = subjectReview.SubjectID;
                        break;
                    case 1:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "REVIEWER_ID";
                        fValues[cnt].Value = subjectReview.ReviewerID;
                        break;
                    case 2:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "COMMENT_BY_REV";
                        fValues[cnt].Value = subjectReview.CommentedByReviewer;
                        break;
                    case 3:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "POSTED_ON";
                        fValues[cnt].Value = subjectReview.PostedOn;
                        break;
                    case 4:
                        fValues[cnt] = new FieldValues();
                        fValues[cnt].FieldName = "COMMENT";
                        fValues[cnt].Value = subjectReview.Comment;
                        break;
                }
            }
            retVal.TargetObject = "TBL_SUBJECT_REVIEW_COMMENTS";
            retVal.FieldValueList = fValues;
            return retVal;

        }

        /// <summary>
        /// Inserts one comment row and returns its new ID; 0 when an exception is caught before the
        /// ID is written.
        /// </summary>
        internal UInt64 AddSubjectReviewCommentsVO(SubjectReviewCommentVO subjectReview)
        {
            UInt64 retVal = 0;
            string ClientTag = "AddSubjectReviewCommentsVO";
            try
            {
                var qr = PrepareAddSubjectReviewCommentsVOQuery(subjectReview);
                string errorMessage = objClient.AddAndGetID(out retVal, LoginDetails.Username, LoginDetails.Password, qr.TargetObject, qr.FieldValueList);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return retVal;
        }

        /// <summary>
        /// Sets STATUS on the subject-review rows of one subject and returns true when the service
        /// reports no error.
        /// </summary>
        internal bool UpdateSubjectReviewTabStatus(UInt64 SubjectId, ReviewStatusNames status)
        {
            bool isNoError = false;
            string ClientTag = "UpdateSubjectReviewTabStatus";
            try
            {
                FieldValues[] fValues = new FieldValues[1];
                fValues[0] = new FieldValues();
                fValues[0].FieldName = "STATUS";
                // The enum member's name, not its numeric value, is stored, so renaming a member
                // changes what is written.
                fValues[0].Value = status.ToString();
                Filter[] filter = new Filter[1]; 
                filter[0] = new Filter();
                filter[0].FieldName = "SUBJECT_ID";
                filter[0].Operator = AmazonReviewerService.Operator.EQUALTO;
                filter[0].Value = SubjectId;

                // The only filter is SUBJECT_ID, so every reviewer row for the subject gets the
                // same status. Example: a subject with three assigned reviewers has all three rows
                // updated.
                string errorMessage = objClient.Update(LoginDetails.Username, LoginDetails.Password, "TBL_SUBJECT_REVIEW", fValues, filter);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, ClientTag, "ErrorMessage:'" + errorMessage + "'");
                }
                // Success is decided only by an empty or null message; the number of rows updated
                // is not checked, so a subject with no rows still returns true.
                if( string.IsNullOrEmpty(errorMessage)) isNoError = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ClientTag, ex);
            }
            return isNoError;
        }

        /// <summary>
        /// Posts a technician's comment into a reviewer's thread for a subject; ReviewerID picks
        /// the thread, and the row is told apart from the reviewer's own by COMMENT_BY_REV.
        /// </summary>
        internal bool AddTechnicianComment(UInt64 SubjectID, UInt64 ReviewerID, string Comment)
        {
            bool retVal = false;
            try
            {
                FieldValues[] fValues = new FieldValues[5];
                fValues[0] = new FieldValues();
                fValues[0].FieldName = "SUBJECT_ID";
                fValues[0].Value = SubjectID;
                fValues[1] = new FieldValues();
                fValues[1].FieldName = "REVIEWER_ID";
                fValues[1].Value = ReviewerID;
                fValues[2] = new FieldValues();
                fValues[2].FieldName = "COMMENT_BY_REV";
                // 0 marks the technician as author; AddReviewerComment writes 1.
                fValues[2].Value = 0;
                fValues[3] = new FieldValues();
                fValues[3].FieldName = "POSTED_ON";
                fValues[3].Value = DateTime.Now;
                fValues[4] = new FieldValues();
                fValues[4].FieldName = "COMMENT";
                fValues[4].Value = Comment;

                string errorMessage = objClient.Add(LoginDetails.Username, LoginDetails.Password, "TBL_SUBJECT_REVIEW_COMMENTS", fValues);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    m_objLogFile.LogError(CLASS_NAME, "AddTechnicianComment", "ErrorMessage:'" + errorMessage + "'");
                }
                else
                    retVal = true;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddTechnicianComment", ex);
            }
            return retVal;
        }

        /// <summary>
        /// Creates the logger and proxy; leaves the session empty, so Login must be called before
        /// any member that sends credentials.
        /// </summary>
        public DataManager()
        {
            m_objLogFile = new ExceptionLogger("DataManager");
            CLASS_NAME = "DataManager";
            // A single proxy serves every call made through this instance.
            objClient = new ReviewServiceClient();
            // These nulls are what make GetLoggedInUserDetails return null and other service calls
            // fail until Login succeeds.
            LoginDetails = null;
            userDetails = null;
        }

    }
}
