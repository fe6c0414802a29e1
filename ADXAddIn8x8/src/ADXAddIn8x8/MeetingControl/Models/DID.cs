/*
 * Builds the plain-text list of extra dial-in numbers for a meeting body from a list of phone
 * numbers, keeping only toll-free and virtual numbers that have a value.
 */
using ADXAddIn8x8.VMMS.API;
using System;
using System.Collections.Generic;
using System.Linq;
using TextResources;
using static Common.Tools;

namespace ADXAddIn8x8.MeetingControl.Models
{
    public class DID
    {
        public List<PhoneNumberVO> PhoneNumbers { get; set; }

        public DID()
        {
            PhoneNumbers = new List<PhoneNumberVO>();
        }



        /// <summary>
        /// Returns an empty string when no such number exists, so callers can append the result
        /// without checking it.
        /// </summary>
        public string GetDIDsText()
        {
            string text = string.Empty;
            // The heading is added only when a toll-free or virtual number with a value follows it.
            if (PhoneNumbers.Any(x => x.IsTNorVN && !string.IsNullOrEmpty(x.PhoneNo)))
            {
                text += $"{AddinModuleTexts.BodyOtherDialInNumbers} {Environment.NewLine}";
                foreach (var p in PhoneNumbers.Where(x => x.IsTNorVN))
                {
                    string phone = !string.IsNullOrEmpty(p.PhoneNo) ? p.GetFormattedNumber() : string.Empty;
                    // RegionInfo is built even for entries that are then skipped, so an unknown
                    // country code throws here before the empty-number check.
                    string country = p.GetCountryNameFromCountryCode();
                    string tollFreeLabel = p.IsTNorVN ? " Toll-Free" : string.Empty;
                    if (!string.IsNullOrEmpty(phone))
                    {
                        // A US entry, for example, gives "United States Toll-Free, " followed by
                        // the formatted number, one entry per line.
                        text += $"{country}{tollFreeLabel}, {phone}" + Environment.NewLine;
                    }
                }
            }
            return text;
        }
    }
}
