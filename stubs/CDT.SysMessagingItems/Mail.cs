// Stand-in for the host program's mail types (CDT.SysMessagingItems), which own the mails this
// library sends for review. Only the members that the library calls are here.
using System;
using System.Collections.Generic;

namespace CDT.SysMessagingItems
{
    [Serializable]
    public class Mail
    {
        /// <summary>The attachment names.</summary>
        public List<string> Attachments = new List<string>();
    }

    public class MailID
    {
        string CompositeID;

        public static MailID GetMailIDObject(string compositeID)
        {
            return new MailID { CompositeID = compositeID };
        }

        public string GetUniqueID()
        {
            return CompositeID;
        }
    }
}
