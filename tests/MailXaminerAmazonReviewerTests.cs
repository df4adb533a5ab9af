/*
 * Runs the reviewer facade end to end against an in-process review server, checking both what its
 * calls return and what its events raise. The static constructor starts one server for the whole
 * class. xUnit builds a new instance for each test, so every test gets a fresh facade whose six
 * events all feed Raised and whose mail handler makes up a Mail for each ID. Login, Send and
 * SendAndFind drive the write side; Found clears Raised, runs one read and keeps the objects of
 * the requested type. The server's store is shared and never reset, so each test keeps to its own
 * case name and finds its subject through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.ServiceModel;
using CDT.SysMessagingItems;
using MailXaminerAmazonReviewerClient.AmazonReviewerService;
using PrinoVexReviewUtil;
using Xunit;

namespace MailXaminerAmazonReviewerClient.Tests
{
    /// <summary>
    /// Drives the facade as a host program does, against the review server stand-in started here
    /// at the address of the client's configuration. Each test works under its own case name.
    /// </summary>
    public class MailXaminerAmazonReviewerTests
    {
        /// <summary>
        /// Shared by every test; its store keeps whatever earlier tests added.
        /// </summary>
        static readonly ServiceHost Server;

        /// <summary>
        /// A fresh facade per test, so InsertInTransaction or a login set by one test never reaches
        /// another.
        /// </summary>
        readonly MailXaminerAmazonReviewer Reviewer = new MailXaminerAmazonReviewer();
        /// <summary>
        /// Holds everything the events raise, in the order raised; only Found clears it.
        /// </summary>
        readonly List<object> Raised = new List<object>();

        /// <summary>An explicit static constructor, so the server is started before the first test runs.</summary>
        static MailXaminerAmazonReviewerTests()
        {
            // ReviewServiceClient is built only to read the endpoint address of the client
            // configuration, so the server listens exactly where that configuration points. The
            // store comes from store.xml beside the test binaries.
            Server = ReviewService.ReviewService.Start(new ReviewServiceClient().Endpoint.Address.Uri.ToString(),
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "store.xml"));
        }

        public MailXaminerAmazonReviewerTests()
        {
            // The handler gives no Mail for IDs ending in "-none", and an attachment to mail 1 only.
            Reviewer.eGetMailForAmazonClient += (ref Mail mail, MailID id, string md5, bool param) =>
            {
                if (id.GetUniqueID().EndsWith("-none"))
                    return;
                mail = new Mail();
                // Only an ID ending in "-1" gets an attachment, so "direct-1" has one, while
                // "direct-2" and "transaction-11" do not.
                if (id.GetUniqueID().EndsWith("-1"))
                    mail.Attachments.Add("report.pdf");
            };
            Reviewer.eSubjectFound += Raised.Add;
            Reviewer.eMailFound += Raised.Add;
            Reviewer.eSubjectCommentsFound += Raised.Add;
            Reviewer.eReviewerFound += Raised.Add;
            Reviewer.eReviewerStatusFound += Raised.Add;
            Reviewer.eMailImportanceFound += Raised.Add;
        }

        /// <summary>
        /// The defaults are the technician account that the stored users must contain.
        /// </summary>
        bool Login(string user = "tech", string password = "tech123")
        {
            return Reviewer.ValidateLoginDetails(new Credentials { Username = user, Password = password });
        }

        bool Send(string caseName, string subject, params string[] mailIDs)
        {
            // Columns are untyped strings named as ReviewData.mails expects. There is no
            // Attachments column, so attachments come only from the handler.
            DataTable mails = new DataTable();
            foreach (string column in new[] { "CompMailId", "ReaderMD5", "MailFrom", "Recipient", "Subject", "Sent", "Received", "Size" })
                mails.Columns.Add(column);
            foreach (string id in mailIDs)
                mails.Rows.Add(id, "md5 " + id, "from@example.com", "to@example.com", "Mail " + id, "2026-11-02 09:10:00", "2026-11-02 09:12:30", "2048");
            // Every send names reviewers 2 and 3 and the same comment, and most assertions below
            // count on that.
            return Reviewer.SendForReview(new ReviewData { CaseName = caseName, CaseDesciption = caseName, Subject = subject, ReviewerIds = "2,3", Comment = "Please review.", mails = mails });
        }

        static string[] MailIDs(string caseName, int count)
        {
            // MailIDs("a", 3) gives a-1, a-2, a-3. At 13, the IDs a-10 to a-13 sort as strings
            // before a-2, which is why the transaction test orders both sides.
            return Enumerable.Range(1, count).Select(i => caseName + "-" + i).ToArray();
        }

        /// <summary>Logs in, sends mails under the case and gives back its (newest) subject.</summary>
        SubjectVO SendAndFind(string caseName, int mailCount = 2)
        {
            Assert.True(Login());
            Assert.True(Send(caseName, "Subject of " + caseName, MailIDs(caseName, mailCount)));
            // Last() takes the last subject raised and throws if the case raised none.
            return Found<SubjectVO>(() => Reviewer.GetAllSubjectsForGivenCase(caseName)).Last();
        }

        /// <summary>The objects of type T raised while the read runs.</summary>
        List<T> Found<T>(Action read)
        {
            // Clearing first keeps objects from earlier calls, such as the subjects read by
            // SendAndFind, out of the result.
            Raised.Clear();
            read();
            return Raised.OfType<T>().ToList();
        }

        [Fact]
        public void LoginGivesTheTechniciansDetails()
        {
            Assert.True(Login());
            UserVO user = Reviewer.GetLoggedInUserDetails();
            // The expected IDs and name come from the store file, not from anything a test sent.
            Assert.Equal(1UL, user.UserID);
            Assert.Equal(1UL, user.CustID);
            Assert.Equal("Tina Technician", user.DisplayName);
        }

        [Fact]
        public void SendForReviewStoresSubjectMailsStatusesAndComments()
        {
            SubjectVO subject = SendAndFind("direct", 3);
            Assert.Equal("Subject of direct", subject.Subject);
            Assert.Equal("2,3", subject.RevIDs);

            List<SubjectDetailVO> mails = Found<SubjectDetailVO>(() => Reviewer.GetAllMailsForGivenSubject(subject.SubjectID));
            // The single-digit IDs are already in sorted order, so only the raised side needs
            // ordering.
            Assert.Equal(MailIDs("direct", 3), mails.Select(m => m.UniqueID).OrderBy(id => id));
            // Only direct-1 got an attachment from the handler, so it alone has HasAttach set.
            Assert.Equal(new[] { "direct-1" }, mails.Where(m => m.HasAttach).Select(m => m.UniqueID));

            List<SubjectReviewVO> statuses = Found<SubjectReviewVO>(() => Reviewer.GetAllReviewersStatusForSubjectID(subject.SubjectID));
            Assert.Equal(new ulong[] { 2, 3 }, statuses.Select(s => s.ReviewerID).OrderBy(id => id));
            Assert.All(statuses, s => Assert.Equal("REVIEW_NOT_STARTED", s.Status));

            List<SubjectReviewCommentVO> comments = Found<SubjectReviewCommentVO>(() => Reviewer.GetAllCommentsForGivenSubject(subject.SubjectID));
            // The send's comment is stored once per reviewer, so two comments come back with the
            // same text.
            Assert.Equal(new ulong[] { 2, 3 }, comments.Select(c => c.ReviewerID).OrderBy(id => id));
            Assert.All(comments, c => Assert.Equal("Please review.", c.Comment));
        }

        [Fact]
        public void SendForReviewInTransactionStoresEveryMailOnce()
        {
            // Set before the send, so the whole send takes the transactional path.
            Reviewer.InsertInTransaction = true;
            SubjectVO subject = SendAndFind("transaction", 13);

            List<SubjectDetailVO> mails = Found<SubjectDetailVO>(() => Reviewer.GetAllMailsForGivenSubject(subject.SubjectID));
            // Comparing both sorted lists proves each of the 13 mails came back exactly once: none
            // duplicated and none missing.
            Assert.Equal(MailIDs("transaction", 13).OrderBy(id => id), mails.Select(m => m.UniqueID).OrderBy(id => id));
            foreach (SubjectDetailVO mail in mails)
            {
                List<SubjectDetailsReviewVO> importance = Found<SubjectDetailsReviewVO>(() => Reviewer.GetMailImportanceStatusDetails(subject.SubjectID, mail.UniqueID));
                // Each mail carries one importance entry for each of the two reviewers.
                Assert.Equal(new ulong[] { 2, 3 }, importance.Select(i => i.ReviewerID).OrderBy(id => id));
            }
        }

        [Fact]
        public void SendForReviewInTransactionReportsAChunkThatTheServerRejects()
        {
            // The server stores a mail once per subject, so the chunk with the repeated mail fails.
            Reviewer.InsertInTransaction = true;
            Assert.True(Login());
            Assert.False(Send("rejected chunk", "Subject", "rejected chunk-1", "rejected chunk-2", "rejected chunk-1"));
        }

        [Fact]
        public void GetAllSubjectsForGivenCaseRaisesEverySubjectOfTheCase()
        {
            SendAndFind("two subjects");
            // The login from SendAndFind still holds, and this second send reuses the case name.
            Assert.True(Send("two subjects", "Second subject", "two subjects-3"));

            List<SubjectVO> subjects = Found<SubjectVO>(() => Reviewer.GetAllSubjectsForGivenCase("two subjects"));
            // Subjects are expected in the order they were sent.
            Assert.Equal(new[] { "Subject of two subjects", "Second subject" }, subjects.Select(s => s.Subject));
            // Both subjects share one CaseID, so the second send did not create a second case of
            // the same name.
            Assert.Single(subjects.Select(s => s.CaseID).Distinct());
        }

        [Fact]
        public void OpenSubjectServesTheReadsOfThatSubject()
        {
            SubjectVO subject = SendAndFind("open", 2);
            // Each read below asks about the open subject. The counts of two follow from the two
            // mails sent and from reviewers 2 and 3.
            Assert.True(Reviewer.OpenSubject(subject));

            Assert.Equal(2, Found<SubjectDetailVO>(() => Reviewer.GetAllMailsForGivenSubject(subject.SubjectID)).Count);
            Assert.Equal(2, Found<SubjectReviewCommentVO>(() => Reviewer.GetAllCommentsForGivenSubject(subject.SubjectID)).Count);
            Assert.Equal(2, Found<SubjectReviewVO>(() => Reviewer.GetAllReviewersStatusForSubjectID(subject.SubjectID)).Count);
            List<UserVO> reviewers = Found<UserVO>(() => Reviewer.GetReviewersDetailsForSubjectID(subject.SubjectID));
            // Reviewers are ordered by UserID so the check does not depend on raise order.
            Assert.Equal(new[] { "rita", "ravi" }, reviewers.OrderBy(r => r.UserID).Select(r => r.UserName));
            Assert.All(reviewers, r => Assert.True(r.IsActive));
        }

        [Fact]
        public void GetReviewCommentsOfTheOpenSubjectRefreshesOnlyWhenAsked()
        {
            SubjectVO subject = SendAndFind("refresh");
            Assert.True(Reviewer.OpenSubject(subject));
            Assert.True(Reviewer.AddTechnicianComment(subject.SubjectID, 2, "Added after opening."));

            // Without the refresh flag only the send's comment comes back, so for the open subject
            // the comments are the ones read at opening.
            List<SubjectReviewCommentVO> cached = Found<SubjectReviewCommentVO>(() => Reviewer.GetReviewComments(subject.SubjectID, 2));
            Assert.Equal(new[] { "Please review." }, cached.Select(c => c.Comment));
            // With refresh set, the comment added after opening appears, after the older one.
            List<SubjectReviewCommentVO> refreshed = Found<SubjectReviewCommentVO>(() => Reviewer.GetReviewComments(subject.SubjectID, 2, true));
            Assert.Equal(new[] { "Please review.", "Added after opening." }, refreshed.Select(c => c.Comment));
            Assert.All(refreshed, c => Assert.Equal(2UL, c.ReviewerID));
        }

        [Fact]
        public void GetReviewersDetailsForSubjectIDReadsTheServerForASubjectNotOpen()
        {
            // No OpenSubject call here, so the reviewers must come from the server itself.
            SubjectVO subject = SendAndFind("details");

            List<UserVO> reviewers = Found<UserVO>(() => Reviewer.GetReviewersDetailsForSubjectID(subject.SubjectID));
            Assert.Equal(new ulong[] { 2, 3 }, reviewers.Select(r => r.UserID).OrderBy(id => id));
            Assert.All(reviewers, r => Assert.Equal(1UL, r.CustID));
        }

        [Fact]
        public void GetAllReviewersRaisesTheActiveReviewersOfTheCustomer()
        {
            // Needs only a login and no subject; the reviewers expected are the stored users 2 and
            // 3.
            Assert.True(Login());

            List<UserVO> reviewers = Found<UserVO>(() => Reviewer.GetAllReviewers());
            Assert.Equal(new ulong[] { 2, 3 }, reviewers.Select(r => r.UserID).OrderBy(id => id));
            // The address and email checks show that the whole user record is filled in, not only
            // the IDs.
            Assert.Equal("2 Oak Avenue, Springfield", reviewers.Single(r => r.UserID == 2).Address);
            Assert.Equal("rita@example.com", reviewers.Single(r => r.UserID == 2).EmailID);
        }

        [Fact]
        public void GetMailImportanceStatusDetailsRaisesOneEntryPerReviewer()
        {
            SubjectVO subject = SendAndFind("importance");

            // importance-2 is the second mail of the case. Both reviewers' entries are expected to
            // start with Importance set and ItemRead clear.
            List<SubjectDetailsReviewVO> importance = Found<SubjectDetailsReviewVO>(() => Reviewer.GetMailImportanceStatusDetails(subject.SubjectID, "importance-2"));
            Assert.Equal(new ulong[] { 2, 3 }, importance.Select(i => i.ReviewerID).OrderBy(id => id));
            Assert.All(importance, i => Assert.True(i.Importance && !i.ItemRead));
        }

        [Fact]
        public void AddTechnicianCommentIsRaisedAsNotWrittenByAReviewer()
        {
            SubjectVO subject = SendAndFind("technician comment");
            // The comment is addressed to reviewer 3, though the technician writes it.
            Assert.True(Reviewer.AddTechnicianComment(subject.SubjectID, 3, "A technician's note."));

            SubjectReviewCommentVO comment = Found<SubjectReviewCommentVO>(() => Reviewer.GetAllCommentsForGivenSubject(subject.SubjectID))
                .Single(c => c.Comment == "A technician's note.");
            Assert.Equal(3UL, comment.ReviewerID);
            Assert.False(comment.CommentedByReviewer);
        }

        [Fact]
        public void LoginFailsForAWrongPasswordAndForAReviewer()
        {
            // A wrong password fails, and a reviewer's account is refused as well.
            Assert.False(Login("tech", "wrong"));
            Assert.False(Login("rita", "rita123"));
        }

        [Fact]
        public void SendForReviewBeforeLoginReturnsFalse()
        {
            // This test's facade never logged in, so the send must fail.
            Assert.False(Send("no login", "Subject", "no login-1"));
        }

        [Fact]
        public void SendForReviewSkipsAMailThatTheHostDoesNotGive()
        {
            Assert.True(Login());
            // skipped-none gets no Mail from the handler, yet the send as a whole still succeeds.
            Assert.True(Send("skipped", "Subject", "skipped-1", "skipped-none", "skipped-3"));
            // Single() holds because the case name is new, so exactly one subject exists for it.
            SubjectVO subject = Found<SubjectVO>(() => Reviewer.GetAllSubjectsForGivenCase("skipped")).Single();

            List<SubjectDetailVO> mails = Found<SubjectDetailVO>(() => Reviewer.GetAllMailsForGivenSubject(subject.SubjectID));
            // The mail the handler gave no Mail for is left out; the other two are stored.
            Assert.Equal(new[] { "skipped-1", "skipped-3" }, mails.Select(m => m.UniqueID).OrderBy(id => id));
        }

        [Fact]
        public void OpenSubjectFailsForANonNumericReviewerID()
        {
            SubjectVO subject = SendAndFind("bad reviewer id");
            // Only the local object changes. OpenSubject must return false for the non-numeric
            // entry rather than throw.
            subject.RevIDs = "2,x";

            Assert.False(Reviewer.OpenSubject(subject));
        }
    }
}
