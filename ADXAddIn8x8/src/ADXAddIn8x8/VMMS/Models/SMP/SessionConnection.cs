/*
 * Defines the JSON shapes for a license assignment. Content holds the license together with its
 * pool, its subscriptions and links to related records.
 */
using System.Collections.Generic;

namespace ADXAddIn8x8.VMMS.Models.SMP
{
    /// <summary>
    /// References to related records arrive as HREF objects holding one href, while self is a plain
    /// string.
    /// </summary>
    public class Content
    {
        public string licenseId { get; set; }
        public string customerId { get; set; }
        public string licensePoolId { get; set; }
        public int seatUsed { get; set; }
        public string status { get; set; }
        public string userId { get; set; }
        public string referenceId { get; set; }
        public int priority { get; set; }
        public int lastUpdatedTime { get; set; }
        public LicensePool licensePool { get; set; }
        public List<Subscription> subscriptions { get; set; }
        public HREF subscriptionSearch { get; set; }
        public HREF customer { get; set; }
        public HREF user { get; set; }
        public string self { get; set; }
    }

    /// <summary>
    /// Pool usage is given as inUse against quantity, with unlimited as a separate flag.
    /// </summary>
    public class LicensePool
    {
        public string licensePoolId { get; set; }
        public string customerId { get; set; }
        public string packageId { get; set; }
        public string description { get; set; }
        public int inUse { get; set; }
        public int quantity { get; set; }
        public bool unlimited { get; set; }
        public int priority { get; set; }
        public string serviceCountry { get; set; }
        public string status { get; set; }
        public int lastUpdatedTime { get; set; }
        public string href { get; set; }
    }

    /// <summary>
    /// Ties a subscription to its customer, user and license through id strings.
    /// </summary>
    public class Subscription
    {
        public string customerId { get; set; }
        public string subscriptionId { get; set; }
        public string serviceType { get; set; }
        public string productContext { get; set; }
        public string userId { get; set; }
        public string status { get; set; }
        public string licenseId { get; set; }
        public int lastUpdatedTime { get; set; }
    }

    /// <summary>
    /// Wraps one link, matching a JSON object with a single href key.
    /// </summary>
    public class HREF
    {
        public string href { get; set; }
    }
}
