/*
 * Holds token and customer details and tracks when the token expires.
 */
using Newtonsoft.Json;
using System;

namespace ADXAddIn8x8.VMMS.Models
{
    public class CustomerInfo
    {
        public string login_id { get; set; }

        public string user_id { get; set; }

        public string customer_id { get; set; }

        public string client_id { get; set; }

        public string token_type { get; set; }

        public string scope { get; set; }

        public bool branch_only { get; set; }

        public string scope_domain { get; set; }

        public string consent_type { get; set; }

        public long expires_in { get; set; }

        public DateTime? expiryDate { get; set; }

        /// <summary>
        /// Counts as expired until setExpiryDate has run, and again from the exact expiry moment
        /// on.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                if (expiryDate.HasValue)
                {
                    return DateTime.Now >= expiryDate.Value;
                }
                return true;
            }
        }

        /// <summary>
        /// Measures from the local clock at the time of the call: expires_in 3600 set at 10:00
        /// expires at 11:00.
        /// </summary>
        internal void setExpiryDate()
        {
            expiryDate = DateTime.Now.AddSeconds(expires_in);
        }
    }
}
