/*
 * Plain data objects for the review flow: login credentials, users, cases, subjects, the mails
 * under a subject, per-reviewer flags on a mail, a reviewer's status on a subject, review
 * comments, and ReviewData, the input of a send. They are property bags with no validation, so a
 * zero ID, a null string or an empty DataTable passes through them unchecked. The one computed
 * member is ItemObjBin, which turns ItemObj into bytes each time it is read.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace PrinoVexReviewUtil
{
    public enum RoleNames
    {
        Technician,
        Reviewer
    }

    public enum ReviewStatusNames
    {
        REVIEW_PENDING,
        REVIEW_NOT_STARTED
    }

    public class Credentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    public class UserVO
    {
        public ulong UserID { get; set; }
        public string UserName { get; set; }
        public string UserPass { get; set; }
        public string DisplayName { get; set; }
        public ulong UserRoleID { get; set; }
        public ulong CustID { get; set; }
        public bool IsActive { get; set; }
        public string EmailID { get; set; }
        public string ContactNo { get; set; }
        public string Address { get; set; }
    }

    public class CaseVO
    {
        public string CaseName { get; set; }
        public string CaseDesc { get; set; }
        public DateTime CreationTime { get; set; }
    }

    public class SubjectVO
    {
        public ulong SubjectID { get; set; }
        public string Subject { get; set; }
        public ulong CaseID { get; set; }
        public DateTime CreationTime { get; set; }
        /// <summary>Comma-separated reviewer IDs.</summary>
        public string RevIDs { get; set; }
        public ulong TechID { get; set; }
    }

    public class SubjectDetailVO
    {
        public ulong ItemID { get; set; }
        public ulong SubjectID { get; set; }
        public string UniqueID { get; set; }
        public string ItemType { get; set; }
        public string FromAddr { get; set; }
        public string ToAddr { get; set; }
        public string MailSubject { get; set; }
        public DateTime SentOn { get; set; }
        public DateTime ReceivedOn { get; set; }
        public ulong MailSize { get; set; }
        public bool HasAttach { get; set; }
    }

    public class SubjectDetailsDataVO
    {
        public ulong ItemID { get; set; }
        /// <summary>
        /// Any object may be held here; only ItemObjBin needs it to be serializable.
        /// </summary>
        public object ItemObj { get; set; }

        /// <summary>ItemObj serialized with BinaryFormatter, as stored in the ITEM_OBJ column.</summary>
        public byte[] ItemObjBin
        {
            get
            {
                // An absent object gives null, not an empty array.
                if (ItemObj == null)
                    return null;
                // A new array is built on every read, so two reads give two separate arrays.
                using (MemoryStream stream = new MemoryStream())
                {
                    // BinaryFormatter throws SerializationException when any object in ItemObj's
                    // graph is not marked [Serializable].
                    new BinaryFormatter().Serialize(stream, ItemObj);
                    return stream.ToArray();
                }
            }
        }
    }

    public class SubjectDetailsReviewVO
    {
        public ulong ItemID { get; set; }
        public ulong ReviewerID { get; set; }
        public bool ItemRead { get; set; }
        /// <summary>
        /// The flags belong to one reviewer for one item, so an item sent to two reviewers has two
        /// such records, as the tests expect.
        /// </summary>
        public bool Importance { get; set; }
    }

    public class SubjectReviewVO
    {
        public ulong SubjectID { get; set; }
        public ulong ReviewerID { get; set; }
        /// <summary>
        /// Status is free text. The tests expect "REVIEW_NOT_STARTED", the name of a
        /// ReviewStatusNames member, right after a send.
        /// </summary>
        public string Status { get; set; }
        public DateTime LastUpdate { get; set; }
    }

    public class SubjectReviewCommentVO
    {
        public ulong SubRevCommentID { get; set; }
        public ulong SubjectID { get; set; }
        public ulong ReviewerID { get; set; }
        /// <summary>
        /// The tests expect false here for a comment added through AddTechnicianComment.
        /// </summary>
        public bool CommentedByReviewer { get; set; }
        public DateTime PostedOn { get; set; }
        public string Comment { get; set; }
    }

    public class ReviewData
    {
        public string CaseName { get; set; }
        public string CaseDesciption { get; set; }
        public string Subject { get; set; }
        /// <summary>Comma-separated reviewer IDs.</summary>
        public string ReviewerIds { get; set; }
        /// <summary>
        /// May be null; the example passes null when no comment argument is given.
        /// </summary>
        public string Comment { get; set; }
        /// <summary>
        /// The outgoing mails, with the columns CompMailId, ReaderMD5, MailFrom, Recipient, Subject,
        /// Sent, Received and Size.
        /// </summary>
        public DataTable mails { get; set; }
    }
}
