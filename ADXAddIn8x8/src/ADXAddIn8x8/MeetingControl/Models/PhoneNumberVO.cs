/*
 * Describes one dial-in phone number, with its country, type and an optional preformatted form,
 * and derives a display number, a country name and whether it is toll-free or virtual.
 */
using ADXAddIn8x8.VMMS.Enums;
using Newtonsoft.Json;
using System.Globalization;
using System.Xml.Serialization;
using static Common.Tools;

namespace ADXAddIn8x8.MeetingControl.Models
{
    public class PhoneNumberVO
    {
        public string CountryCode { get; set; }

        public string PhoneNo { get; set; }

        public bool IsHostPhone { get; set; }

        public string FormattedNumber { get; set; }

        public DialInNumberType DialInNumberType { get; set; }

        public string GetFormattedNumber()
        {
            // An empty FormattedNumber is still returned as it is; FormatPhone runs only when the
            // field is null.
            return FormattedNumber ?? FormatPhone(PhoneNo);
        }

        /// <summary>
        /// Left out of JSON and XML output because it is always derived from DialInNumberType.
        /// </summary>
        [JsonIgnore, XmlIgnore]
        public bool IsTNorVN
        {
            get => DialInNumberType == DialInNumberType.TOLL_FREE_NUMBER || DialInNumberType == DialInNumberType.VIRTUAL_NUMBER;
        }
        public string GetCountryNameFromCountryCode()
        {
            // Expects a code RegionInfo accepts, such as "GB", which gives "United Kingdom"; a
            // null or unknown code throws.
            return new RegionInfo(CountryCode).EnglishName;
        }
    }
}
