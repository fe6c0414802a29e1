/*
 * Static helpers for the add-in. They derive the host name and registry path from the executing
 * assembly's name, and read XML nodes with errors logged instead of thrown. They also pull meeting
 * details out of appointment text: the participant code, the body separator and a join URL matched
 * against a list of domains. Two helpers strip add-in text from a subject or location.
 */
using Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text.RegularExpressions;
using System.Reflection;
using TextResources;

namespace ADXAddIn8x8
{
    public static class UtilityClass
    {
        /// <summary>
        /// {0} becomes an escaped domain, followed by an optional slash and then characters up to
        /// the first whitespace, '&gt;', ',' or '"'; in "see meet.example.com/abc, thanks" the
        /// match is "meet.example.com/abc".
        /// </summary>
        private const string DOMAIN_URL_REGEX = @"{0}[\/]?[^\s>,""]*";
        /// <summary>
        /// The registry path depends on the host, e.g. "Software\zaltatro Virtual Office\Outlook".
        /// </summary>
        private static string Dir => "zaltatro Virtual Office\\" + HostApplicationName;
        public static string PluginName => Assembly.GetExecutingAssembly().GetName().Name;
        public static string FenvevioRegistryPath => "Software\\" + Dir;
        public static string HostApplicationName
        {
            get
            {
                // Exact, case-sensitive comparison; any other assembly name gives "Outlook".
                if (PluginName.Equals("8x8ActPlugin"))
                {
                    return "ACT!";
                }
                else
                {
                    return "Outlook";
                }
            }
        }

        /// <summary>
        /// Returns "" with nodeExists false when the node is missing or the XPath throws (logged);
        /// an empty existing node returns "" with true, which is the case the flag tells apart.
        /// </summary>
        public static string SelectSingleNode(XmlNode element, string xpath, out bool nodeExists)
        {
            nodeExists = false;
            string value = "";
            try
            {
                XmlNode node = element.SelectSingleNode(xpath);
                if (node != null && node.InnerText != null)
                {
                    value = node.InnerText;
                    nodeExists = true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
            }
            return value;
        }

        public static string SelectSingleNode(XmlNode element, string xpath)
        {
            bool nodeExists;
            return UtilityClass.SelectSingleNode(element, xpath, out nodeExists);
        }

        public static string GetPluginVersion()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            return $"{version.Major}.{version.Minor}.{version.Build}";
        }

        /// <summary>
        /// string.Format throws FormatException when s refers to more placeholders than values
        /// given.
        /// </summary>
        public static string FormatWith(this string s, params string[] values)
        {
            return string.Format(s, values);
        }

        /// <summary>
        /// Takes the text from the label to the first '#' after it, then removes the label and all
        /// spaces: "Meeting ID: 123 456 789 #" gives "123456789". With no label or no later '#',
        /// the result is "".
        /// </summary>
        public static string FindParticipantCodeFromBody(string body)
        {
            string participantCode = string.Empty;
            if (body != null)
            {
                int index = body.IndexOf("Meeting ID:");
                if (index >= 0)
                {
                    string subBody = body.Substring(index, body.Length - index);
                    int subIndex = subBody.IndexOf('#');
                    if (subIndex >= 0)
                    {
                        subBody = subBody.Substring(0, subIndex);
                        subBody = subBody.Replace("Meeting ID:", "");
                        participantCode = subBody.Replace(" ", string.Empty);
                    }
                }
            }
            return participantCode;
        }

        public static string RemoveSubjectFromAppointment(string subject)
        {

            // Removing "{0}" leaves the template's fixed text; a subject containing it is cleared
            // whole, not just the template part.
            if (!string.IsNullOrEmpty(subject) && subject.Contains(TextResources.AddinModuleTexts.TemplateMeetingSubject.Replace("{0}",string.Empty)))
            {
                return string.Empty;
            }
            return subject;
        }

        public static string RemoveLocationFromAppointment(string location)
        {
            string result = !string.IsNullOrEmpty(location) ? location : null;
            if (!string.IsNullOrEmpty(result))
            {
                if (result.ToLower().StartsWith("http://") || result.ToLower().StartsWith("https://"))
                {
                    string[] parts = result.Split(',');
                    if (parts.Length >= 2)
                    {
                        parts[1] = parts[1].TrimStart();
                        string resultBuilder = string.Empty;
                        for (int i = 1; i < parts.Length; i++)
                        {
                            resultBuilder += (i < parts.Length - 1) ? parts[i] + "," : parts[i];
                        }
                        result = resultBuilder;
                    }
                    else
                    {
                        result = string.Empty;
                    }
                    return result;
                }
            }
            return location;
        }

        /// <summary>
        /// Checked in this order and the first one found wins; with no match, or an empty body, the
        /// result is "".
        /// </summary>
        public static string GetSeparator(string body)
        {
            string separatorForAppointmentBody = string.Empty;
            if (!string.IsNullOrEmpty(body))
            {
                if (body.Contains(MeetingControl.Models.MeetingControls.Separator))
                {
                    separatorForAppointmentBody = MeetingControl.Models.MeetingControls.Separator;
                }
                else if (body.Contains(AddinModuleTexts.DescriptionHeader))
                {
                    separatorForAppointmentBody = AddinModuleTexts.DescriptionHeader;
                }
                else if (body.Contains(AddinModuleTexts.DescriptionHeaderNew))
                {
                    separatorForAppointmentBody = AddinModuleTexts.DescriptionHeaderNew;
                }
            }
            return separatorForAppointmentBody;
        }

        public static TimeSpan GetTimeInterval(DateTime? previousTime)
        {
            DateTime now = DateTime.Now;

            // With no previous time the span runs from DateTime.MinValue, far longer than any real
            // interval.
            return previousTime.HasValue ? now - previousTime.Value : now - DateTime.MinValue;
        }
        /// <summary>
        /// First character of each non-empty name: ("Ann", "Lee") gives "AL", ("", "Lee") gives
        /// "L", both empty give "".
        /// </summary>
        public static string GetInitials(string firstName, string lastName)
        {
            string initials = string.Empty;
            if (!string.IsNullOrEmpty(firstName))
            {
                initials += firstName[0];
            }
            if (!string.IsNullOrEmpty(lastName))
            {
                initials += lastName[0];
            }
            return initials;
        }

        /// <summary>
        /// Empty text gives null and an empty list gives "". Otherwise every domain is tried in
        /// list order and Find returns the first non-empty result, or null when none matched, so
        /// list order sets priority.
        /// </summary>
        public static string GetJoinUrlFromText(string text, List<string> domainUrls)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            string joinUrl = string.Empty;
            if (domainUrls.Count > 0)
            {
                joinUrl = domainUrls.ConvertAll((domainUrl) =>
                {
                    // Only '/' and '.' are escaped; every other character of the domain goes into
                    // the pattern as written.
                    string escapedDomainUrl = domainUrl.Replace("/", "\\/").Replace(".", "\\.");
                    var regex = new Regex(DOMAIN_URL_REGEX.FormatWith(escapedDomainUrl), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled);

                    var match = regex.Match(text);
                    if (match != null && match.Captures.Count > 0)
                    {
                        string matchedUrl = match.Captures[0].Value.Trim();
                        if(!matchedUrl.StartsWith("http"))
                        {
                            return "https://" + matchedUrl;
                        }
                        return matchedUrl;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }).Find((s) =>
                {
                    return !string.IsNullOrEmpty(s);
                });
            }
            return joinUrl;
        }
    }
}
