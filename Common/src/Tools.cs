/*
 * Static helpers shared by the program: phone-number cleanup and international formatting, string
 * reshaping, COM and OS queries, a local-administrator check, a per-user client ID kept in
 * settings, and starting a call through a URI scheme. The helpers are independent of each other,
 * and several log their failures through Logger instead of throwing.
 */
using PhoneNumbers;
using System;
using System.Collections;
using System.Diagnostics;
using System.DirectoryServices;
using System.Management;
using System.Text.RegularExpressions;
using System.Text;
using System.Web;
using Common.Enums;

namespace Common
{
    public static class Tools
    {
        /// <summary>
        /// Abbreviated day name, month and day without leading zeros, a 12-hour clock and the AM or
        /// PM designator.
        /// </summary>
        public const string DATETIME_FORMAT = "ddd M/d/yyyy h:mm tt";

        /// <summary>
        /// Matches US-style ten-digit layouts such as (555) 123-4567 or 555-123-4567; the area code
        /// must be in parentheses or followed by a dash, and spaces are allowed around the dashes.
        /// </summary>
        public static readonly Regex regexUS10DigitsPhoneNumber = new Regex(@"^(\([0-9]{3}\)|[0-9]{3}[ ]*-)[ ]*[0-9]{3}[ ]*-[ ]*[0-9]{4}$");

        public static  bool IntegerNumber(string p_string)
        {
            if (p_string == null || p_string.Length == 0)
                return false;
            // In .NET, \d also matches Unicode digits from other scripts, not only 0 to 9.
            return Regex.IsMatch(p_string, @"^\d+$");
        }

        public static string RemoveNonNumericCharacters(string sFormatPhoneNo)
        {
            // Null or all-digit input is returned unchanged; otherwise only digit characters are
            // kept, so "(555) 123-4567" becomes 5551234567.
            if (sFormatPhoneNo != null && !(IntegerNumber(sFormatPhoneNo)))
            {
                string result = "";
                for (int i = 0; i < sFormatPhoneNo.Length; i++)
                {
                    string temp = sFormatPhoneNo[i].ToString();
                    if (IntegerNumber(temp))
                        result += temp;
                }

                return result;
            }
            return sFormatPhoneNo;
        }

        public static string FormatString(string input, char separator, int interval)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < input.Length; i++)
            {
                // Example: "abcdefg" with separator '-' and interval 3 gives abc-def-g; no
                // separator is added at the start or the end.
                if (i > 0 && i % interval == 0)
                {
                    sb.Append(separator);
                }
                sb.Append(input[i]);
            }
            return sb.ToString();
        }

        public static string FormatPhone(string phoneNo)
        {
            PhoneNumberUtil pnu = PhoneNumberUtil.GetInstance();

            try
            {
                // A matched US number gets 1 as its country code with its punctuation kept, so the
                // parser then reads "+1(555) 123-4567".
                if (regexUS10DigitsPhoneNumber.IsMatch(phoneNo))
                     phoneNo = "1" + phoneNo;
                // The 00 international prefix is dropped, so the "+" added below takes its place:
                // 0044... becomes +44....
                if (phoneNo.StartsWith("00"))
                    phoneNo = phoneNo.Substring(2, phoneNo.Length - 2);

                // An empty region means the number must carry its own country code, which the
                // leading + supplies.
                PhoneNumber pn = pnu.Parse("+" + phoneNo, "");

                return pnu.Format(pn, PhoneNumberFormat.INTERNATIONAL);
            }
            catch (NumberParseException nex)
            {
                Logger.LogError(nex);
            }

            // Reached only after a parse failure: the number is split into its first digit, the
            // next three and the rest, so 15551234567 gives +1 555 1234567.
            return String.Format("+{0} {1} {2}", phoneNo.Substring(0, 1), phoneNo.Substring(1, 3), phoneNo.Substring(4, phoneNo.Length - 4));
        }

        public static string FormatWith(this string s, params string[] values)
        {
            return string.Format(s, values);
        }

        public static string EncodeURL(string url)
        {
            return HttpUtility.UrlEncode(url);
        }

        public static bool IsOutlookInstalled()
        {
            // True when a COM class is registered under that ProgID; nothing is started.
            if (Type.GetTypeFromProgID("Outlook.Application") == null)
            {
                return false;
            }

            return true;
        }

        public static string ToWords(this string CamelCase)
        {
            if (string.IsNullOrEmpty(CamelCase)) { return string.Empty; }
            string result = CamelCase[0].ToString().ToUpper();

            for (int i = 1; i < CamelCase.Length; i++)
            {
                string current = CamelCase[i].ToString();
                // Example: "scheduleMeeting" becomes "Schedule meeting"; any later character that
                // ToUpper leaves unchanged, such as a capital or a digit, gets a space before it
                // and is lower-cased.
                if (current != current.ToUpper())
                {
                    result += current;
                }

                else
                {
                    result += " " + current.ToLower();
                }
            }
            return result;
        }

        public static string GetOSFriendlyName()
        {
            string result = string.Empty;
            try
            {

                // Only the first result's Caption is used; if the query fails, the error is logged
                // and an empty string is returned.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem"))
                using (ManagementObjectCollection systems = searcher.Get())
                {
                    foreach (ManagementObject os in systems)
                    {
                        result = os["Caption"].ToString();
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.LogError(exc);
            }

            return result.Trim();

        }
        public static bool IsLoggedUserAdmin()
        {
            return IsLocalAdministrator(Environment.UserName);
        }

        static bool IsLocalAdministrator(string name)
        {
            var machineName = Environment.MachineName;
            // Lists the members of the local group named administrators through the WinNT provider
            // and compares them with the account name only.
            using (var compEntry = new DirectoryEntry("WinNT://" + machineName))
            using (var group = compEntry.Children.Find("administrators", "group"))
            {
                foreach (object child in (IEnumerable)group.Invoke("members", null))
                {
                    using (DirectoryEntry dir = new DirectoryEntry(child))
                    {
                        if (dir.Name == name)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public static string GetGAClientID(out bool isFirstInstall)
        {
            isFirstInstall = false;
            try
            {
                // The first call for a user profile generates and saves a GUID and marks the run
                // as a first install; later calls return the saved value.
                if (string.IsNullOrEmpty(Common.Properties.Settings.Default.GAClientID))
                {
                    isFirstInstall = true;
                    Common.Properties.Settings.Default.GAClientID = Guid.NewGuid().ToString();

                    Common.Properties.Settings.Default.Save();
                }
                return Common.Properties.Settings.Default.GAClientID;
            }
            catch (Exception exc)
            {
                Logger.LogError(exc);
                // A fresh GUID on each call that fails, so the ID is not stable while the settings
                // cannot be read or saved.
                return Guid.NewGuid().ToString();
            }
        }

        public static string StripGUID(this Guid guid)
        {
            // Example: a GUID becomes 32 lowercase hex digits once its four dashes are removed.
            return guid.ToString().ToLower().Replace("-", "");
        }

        public static void CallUsingVOD(string phone)
        {
            Logger.LogInfo("Calling number using new method: " + phone);
            try
            {
                // Hands the number to whatever handler is registered for the votel: URI scheme;
                // launch failures are ignored.
                Process.Start("votel:" + phone);
            }
            catch { }
        }
    }
}
