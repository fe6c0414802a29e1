/*
 * Checks the add-in's meeting helpers: finding a join link in free text, choosing how a phone
 * number is shown, and building the plain-text invitation body from meeting data. A shared factory
 * builds one meeting with an owner host, two dial-in numbers and an in-room gateway. The first
 * number has only raw digits and the toll-free one also has a formatted form. The body test reads
 * the invitation text, round-trips the same controls through JSON, and then builds the body again
 * with the dial-in list emptied.
 */
using System;
using System.Collections.Generic;
using ADXAddIn8x8;
using ADXAddIn8x8.MeetingControl.Models;
using ADXAddIn8x8.VMMS.Enums;
using ADXAddIn8x8.VMMS.Models;
using Xunit;

namespace Tests
{
    public class AddinRulesTests
    {
        /// <summary>
        /// A meeting with a local and a toll-free dial-in number and an in-room gateway.
        /// </summary>
        public static MeetingControls Controls()
        {
            // The nine-digit access code is expected in the body grouped in threes as "123 456 789
            // #". The first dial-in number has no formatted form, so the body must format its raw
            // digits itself.
            return new MeetingControls(new MeetingInfo
            {
                id = 42,
                capabilities = new AccountCapabilities(),
                participantAccessCode = "123456789",
                participantAccessLink = "https://meet.vendor.example/room42",
                hosts = new List<ADXAddIn8x8.VMMS.Models.Host> { new ADXAddIn8x8.VMMS.Models.Host { userId = "u7f3a91c2", role = ParticipantRoles.OWNER } },
                dialInNumbers = new List<DialInNumber>
                {
                    new DialInNumber { countryCode = "US", rawNumber = "14155550100", type = DialInNumberType.VIRTUAL_NUMBER },
                    new DialInNumber { countryCode = "US", rawNumber = "18005550100", formattedNumber = "+1 800-555-0100", type = DialInNumberType.TOLL_FREE_NUMBER }
                },
                inRoom = new InRoom { gatewayIP = "192.0.2.10", supportedSystemsUrl = "https://rooms.example/systems" }
            });
        }

        [Fact]
        public void GetJoinUrlFromText_FindsTheFirstMeetingUrl()
        {
            var domains = new List<string> { "ccms.vendor.example", "meet.vendor.example" };
            // The text has no scheme and a trailing comma, so the result must gain https and stop
            // before the comma.
            Assert.Equal("https://meet.vendor.example/abc", UtilityClass.GetJoinUrlFromText("Join: meet.vendor.example/abc, or call", domains));
            // An http link inside an href attribute comes back as https, keeps its query string
            // and stops before the closing quote.
            Assert.Equal("https://ccms.vendor.example/x?y=1", UtilityClass.GetJoinUrlFromText("<a href=\"http://ccms.vendor.example/x?y=1\">", domains));
            // A domain missing from the list may give null or empty, so either passes; only empty
            // input is pinned to null.
            Assert.True(string.IsNullOrEmpty(UtilityClass.GetJoinUrlFromText("meet.other.example/abc", domains)));
            Assert.Null(UtilityClass.GetJoinUrlFromText("", domains));
        }

        [Fact]
        public void PhoneNumberVO_PrefersTheServicesFormat()
        {
            // When both forms are set, the service's formatted number is returned as it is and the
            // raw digits are not reformatted.
            Assert.Equal("1-800-555-0100", new PhoneNumberVO { PhoneNo = "18005550100", FormattedNumber = "1-800-555-0100" }.GetFormattedNumber());
        }

        [Fact]
        public void MeetingControls_PlainTextBodyAndJsonRoundTrip()
        {
            MeetingControls controls = Controls();
            string body = controls.GetMeetingDescriptionForPlainTextBody("Ann Lee");

            // The inviter's name opens the body and the join link follows, each line ended by
            // Environment.NewLine.
            Assert.Contains("Ann Lee is inviting you to a meeting." + Environment.NewLine + "https://meet.vendor.example/room42" + Environment.NewLine, body);
            Assert.Contains("Meeting ID: 123 456 789 #", body);
            // The one-tap line is the first dial-in number with a plus, two commas as pauses, then
            // the access code and #.
            Assert.Contains("+14155550100,,123456789#", body);
            // Country labels are padded to 40 characters before the number, and the toll-free
            // entry's label gains ", Toll-Free".
            Assert.Contains("United States".PadRight(40) + "+1 415-555-0100", body);
            Assert.Contains("United States, Toll-Free".PadRight(40) + "+1 800-555-0100", body);
            // The in-room line is indented five spaces and joins the access code and the gateway
            // with @.
            Assert.Contains("     Dial 123456789@192.0.2.10", body);
            Assert.Contains("   https://rooms.example/systems", body);

            // The JSON written by SerializeAsJson must give back the join link, both phones in
            // their order with their types, and the host ids.
            MeetingControls copy = MeetingControls.FromJSON(controls.SerializeAsJson());
            Assert.Equal("https://meet.vendor.example/room42", copy.ExistingConferenceInfo.JoinUrl);
            Assert.Equal(2, copy.AccountPhones.PhoneNumbers.Count);
            Assert.Equal(DialInNumberType.TOLL_FREE_NUMBER, copy.AccountPhones.PhoneNumbers[1].DialInNumberType);
            Assert.Equal("u7f3a91c2", copy.GetHosts()[0].userId);

            // Without dial-in numbers the body is still written, with no one-tap line.
            controls.AccountPhones.PhoneNumbers.Clear();
            // Clear acts on the controls' own list, so this body is built from the same object
            // with no dial-in numbers.
            Assert.DoesNotContain(",,123456789#", controls.GetMeetingDescriptionForPlainTextBody("Ann Lee"));
        }
    }
}
