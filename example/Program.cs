// Example host program: it answers the library's request for each mail from a CSV file, runs the
// technician's flow against the review server and prints every object that the library raises.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CDT.SysMessagingItems;
using MailXaminerAmazonReviewerClient;
using PrinoVexReviewUtil;

namespace Example
{
    /// <summary>
    /// Main returns 2 for too few arguments, 1 when login fails or no subject of the case is
    /// raised, and 0 otherwise; a false result from SendForReview, OpenSubject or
    /// AddTechnicianComment is only printed and never changes the exit code.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Usage: Example.exe USER PASSWORD MAILS_CSV CASE SUBJECT REVIEWER_IDS [COMMENT] [--transaction]
        /// </summary>
        static int Main(string[] args)
        {
            // The flag may appear anywhere, so it is dropped before the positional arguments are
            // indexed: for "u p m.csv C S 2,3 --transaction", a keeps six entries.
            // InsertInTransaction below still reads the untouched args.
            string[] a = args.Where(arg => arg != "--transaction").ToArray();
            if (a.Length < 6)
            {
                Console.WriteLine("Usage: Example.exe USER PASSWORD MAILS_CSV CASE SUBJECT REVIEWER_IDS [COMMENT] [--transaction]");
                return 2;
            }
            // The CSV is read before login, so a missing file, or an empty one (lines[0] throws),
            // ends the program with an exception before any server call.
            DataTable mails = ReadMails(a[2]);
            List<SubjectVO> subjects = new List<SubjectVO>();
            List<SubjectDetailVO> subjectMails = new List<SubjectDetailVO>();

            MailXaminerAmazonReviewer reviewer = new MailXaminerAmazonReviewer();
            reviewer.InsertInTransaction = args.Contains("--transaction");
            // The facade asks for a mail by ID. The handler scans every CSV row for the first
            // whose CompMailId equals that ID, so the CSV needs CompMailId and Attachments
            // columns, and a duplicated ID always resolves to its first row. When no row matches,
            // mail keeps whatever value it came in with.
            reviewer.eGetMailForAmazonClient += (ref Mail mail, MailID mailId, string md5, bool param) =>
            {
                DataRow row = mails.Select().FirstOrDefault(r => (string)r["CompMailId"] == mailId.GetUniqueID());
                if (row != null)
                {
                    mail = new Mail();
                    // Attachment names share one cell, split on ';' with empty pieces dropped:
                    // "a.pdf;;b.txt" gives two names and an empty cell gives none. A name can't
                    // contain a comma, since ReadMails splits lines on commas.
                    mail.Attachments.AddRange(((string)row["Attachments"]).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                }
            };
            // subjects and subjectMails fill only as later reads raise objects. The choice of
            // subject to open and the importance loop below both read them.
            reviewer.eSubjectFound += subject => { subjects.Add(subject); Print(subject); };
            reviewer.eMailFound += mail => { subjectMails.Add(mail); Print(mail); };
            reviewer.eSubjectCommentsFound += Print;
            reviewer.eReviewerFound += Print;
            reviewer.eReviewerStatusFound += Print;
            reviewer.eMailImportanceFound += Print;

            if (!reviewer.ValidateLoginDetails(new Credentials { Username = a[0], Password = a[1] }))
            {
                Console.WriteLine("Login failed for user '" + a[0] + "'.");
                return 1;
            }
            Step("Logged in as");
            Print(reviewer.GetLoggedInUserDetails());

            // The whole CSV table, Attachments column included, goes out as ReviewData.mails.
            // Comment stays null when no seventh argument is given.
            ReviewData data = new ReviewData { CaseName = a[3], CaseDesciption = "Case " + a[3], Subject = a[4], ReviewerIds = a[5], Comment = a.Length > 6 ? a[6] : null, mails = mails };
            Step("SendForReview" + (reviewer.InsertInTransaction ? " in transaction" : "") + ": " + reviewer.SendForReview(data));
            Step("All reviewers");
            reviewer.GetAllReviewers();
            Step("Subjects of case " + a[3]);
            reviewer.GetAllSubjectsForGivenCase(a[3]);
            // The subject with the highest SubjectID among those raised is opened: of IDs 4 and 7,
            // 7 is chosen.
            SubjectVO opened = subjects.OrderBy(subject => subject.SubjectID).LastOrDefault();
            if (opened == null)
                return 1;
            ulong id = opened.SubjectID;
            // The first reviewer ID is used: "2,3" gives 2. A non-numeric first entry makes
            // Convert.ToUInt64 throw, and nothing here catches it.
            ulong firstReviewer = Convert.ToUInt64(a[5].Split(',')[0]);

            Step("OpenSubject " + id + ": " + reviewer.OpenSubject(opened));
            Step("Mails");
            reviewer.GetAllMailsForGivenSubject(id);
            Step("All comments");
            reviewer.GetAllCommentsForGivenSubject(id);
            Step("Comments of reviewer " + firstReviewer);
            reviewer.GetReviewComments(id, firstReviewer);
            Step("Reviewer statuses");
            reviewer.GetAllReviewersStatusForSubjectID(id);
            Step("Reviewer details");
            reviewer.GetReviewersDetailsForSubjectID(id);
            // subjectMails holds every mail raised so far, so this asks the importance of each
            // mail the mails read raised.
            foreach (SubjectDetailVO mail in subjectMails)
            {
                Step("Importance of mail " + mail.UniqueID);
                reviewer.GetMailImportanceStatusDetails(id, mail.UniqueID);
            }
            Step("AddTechnicianComment: " + reviewer.AddTechnicianComment(id, firstReviewer, "Please start with the mails that have attachments."));
            Step("Comments of reviewer " + firstReviewer + ", refreshed");
            // The third argument true is the refresh the tests use to see comments added after a
            // subject was opened, so the comment just added is read here.
            reviewer.GetReviewComments(id, firstReviewer, true);
            return 0;
        }

        /// <summary>The mails CSV: a header line of column names, then one mail a line.</summary>
        static DataTable ReadMails(string path)
        {
            string[] lines = File.ReadAllLines(path);
            DataTable mails = new DataTable("mails");
            // Every column is typed string and named from the header as written; fields are split
            // on every ',' with no quoting.
            foreach (string column in lines[0].Split(','))
                mails.Columns.Add(column);
            // Blank lines are skipped. A line with more fields than the header makes Rows.Add
            // throw, and one with fewer leaves the remaining cells DBNull, which the mail
            // handler's string casts would then fail on.
            foreach (string line in lines.Skip(1).Where(line => line.Trim().Length > 0))
                mails.Rows.Add(line.Split(','));
            return mails;
        }

        static void Step(string title)
        {
            Console.WriteLine("== " + title);
        }

        static void Print(object item)
        {
            // Prints the type name and every public property by reflection; a null property value
            // prints as nothing after '='.
            Console.WriteLine("  " + item.GetType().Name + ": "
                + string.Join(", ", item.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(item, null))));
        }
    }
}
