/*
 * Profile data with name, email and extension lists, plus computed accessors that FeedbackMetadata
 * reads. The accessors pick one entry from each list, and a missing list yields null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.Models
{
    public class ProfileInfo
    {
        public string customerId { get; set; }
        public string assignedUserId { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public List<Email> emails { get; set; }
        public List<Extension> extensions { get; set; }
        public VosConfig vosConfig { get; set; }
        public string CustomerId => customerId;
        public string UserId => assignedUserId;

        /// <summary>
        /// First throws if no email is marked primary; the ?. covers only a missing list.
        /// </summary>
        public string Email => emails?.First((email) => email.primary)?.email;

        public string FirstName => firstName;

        public string LastName => lastName;

        /// <summary>
        /// Same value as UserId; FeedbackMetadata treats a non-empty value as signed in.
        /// </summary>
        public string AccountID => assignedUserId;

        /// <summary>
        /// Both PBX accessors take the first extension whose subscription type is UE and extension
        /// type is UC, and return null when none matches.
        /// </summary>
        public string PbxName => extensions?.Find(ext => ext.subscriptionType == "UE" && ext.extensionType == "UC")?.pbxName;

        public string PbxExtension => extensions?.Find(ext => ext.subscriptionType == "UE" && ext.extensionType == "UC")?.extension;

        public string FullName => FirstName + " " + LastName;
    }

    public class Extension
    {
        public string pbxName { get; set; }
        public string extension { get; set; }
        public string subscriptionType { get; set; }
        public string extensionType { get; set; }
     
    }

    public class Email
    {
        public string email { get; set; }
        public bool primary { get; set; }
    }
}
