/*
 * Holds what a meeting invitation needs (dial-in numbers, hosts and join details) and writes it
 * into an appointment body. The parameterized constructor builds it from a VMMS MeetingInfo, and
 * FromJSON and SerializeAsJson turn it into JSON and back. GetMeetingDescriptionForWordBody
 * appends the invitation to the end of a Word document and calls GetDIDsTable for the dial-in
 * table. GetMeetingDescriptionForPlainTextBody returns the same sections as text. Both writers
 * need ExistingConferenceInfo set, which the default constructor leaves null, and both add in-room
 * video instructions only when a gateway IP is present.
 */
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
namespace ADXAddIn8x8.MeetingControl.Models
{
    public class MeetingControls
    {
        /// <summary>
        /// Written near the top of both bodies, after one empty paragraph or line, to mark where
        /// the invitation begins.
        /// </summary>
        public const string Separator = "#-------------------------------------------------------------------";
        /// <summary>
        /// Models.DID, contains the PhoneNumbers available for the meeting
        /// </summary>
        public Models.DID AccountPhones { get; set;}

       /// <summary>
      /// List of VMMS.Models.Host
       /// </summary>
        public List<VMMS.Models.Host> Hosts { get; set;}
        /// <summary>
        /// Create an instance of MeetingControls from its Json string
        /// </summary>
       public static MeetingControls FromJSON(string mcString)
        {
            // Reverse of SerializeAsJson. Json.NET builds the object with the public parameterless
            // constructor and then fills it, so any property the JSON lacks keeps the
            // constructor's value. A JSON string without ExistingConferenceInfo therefore leaves
            // it null.
            return (MeetingControls)JsonConvert.DeserializeObject(mcString, typeof(MeetingControls));
        }
        /// <summary>
        /// ExistingMeetingInfo, contains the properties available that can be auto populated in the Agenda.BODY
        /// </summary>
        public ExistingMeetingInfo ExistingConferenceInfo { get; set;}
        /// <summary>
        /// Default constructor
        /// </summary>
        public MeetingControls()
        {
           // Empty containers here mean GetHosts and code reading AccountPhones don't meet a null
           // reference after deserialization or default construction.
           this.AccountPhones = new Models.DID();
            this.Hosts = new List<VMMS.Models.Host>();
        }
        /// <summary>
        /// Parameterized constructor to create instance of MeetingControls
        /// </summary>
        /// <param name="meetingInfo">MeetingInfo</param>
        public MeetingControls(VMMS.Models.MeetingInfo meetingInfo)
        {
            // Both helpers loop over meetingInfo's lists with foreach, so dialInNumbers and hosts
            // must be non-null, or the constructor throws.
            this.AccountPhones = this.toAccountPhones(meetingInfo);
            this.Hosts = this.toHosts(meetingInfo);
            var isAdvanceControlsAllowed= meetingInfo.capabilities.advancedMeetingControlsAllowed;
            var callOutAllowed= meetingInfo.capabilities.callOutAllowed;

            // When the meeting has no inRoom data, inRoom?. leaves the three gateway fields null,
            // and that later drops the in-room section from both bodies. A null legacy flag counts
            // as false.
            this.ExistingConferenceInfo = new ExistingMeetingInfo()
            {
                HostCode = meetingInfo.hostAccessCode,
                JoinUrl = meetingInfo.participantAccessLink,
                ParticipantCode = meetingInfo.participantAccessCode,
                HostJoinUrl = meetingInfo.hostAccessLink,
                VideoGatewayDns = meetingInfo.inRoom?.gatewayURL,
                VideoGatewayIp = meetingInfo.inRoom?.gatewayIP,
                SupportedSystemsUrl = meetingInfo.inRoom?.supportedSystemsUrl,
                Subject = meetingInfo.resourceName,
                IsLegacy = meetingInfo.legacy ?? false,
                MeetingId = meetingInfo.id.ToString()
            };
        }

        /// <summary>
        /// Copy the hosts of the meeting to a list of Host
        /// </summary>
        /// <param name="meetingInfo"></param>
        /// <returns></returns>
        private List<VMMS.Models.Host> toHosts(VMMS.Models.MeetingInfo meetingInfo)
        {
            // Copies into a new list instead of keeping meetingInfo.hosts, so later changes to
            // Hosts leave the meeting's list alone.
            var hosts = new List<VMMS.Models.Host>();
            foreach (var host in meetingInfo.hosts)
            {
				hosts.Add(host);
            }
            return hosts;
        }
        
        /// <summary>
        /// Convert the dial-in numbers of the meeting to DID(Direct Inward Dial)
        /// </summary>
        /// <param name="meetingInfo"></param>
        /// <returns></returns>
        private DID toAccountPhones(VMMS.Models.MeetingInfo meetingInfo)
        {
			DID accountPhones = new DID();
           // Keeps the meeting's order. The first dial-in number is the one the one-tap mobile
           // line uses, and its rawNumber goes to PhoneNo, which that line prefixes with "+".
           foreach(var dialInNumber in  meetingInfo.dialInNumbers)
            {
                accountPhones.PhoneNumbers.Add(new PhoneNumberVO() { CountryCode = dialInNumber.countryCode, PhoneNo = dialInNumber.rawNumber, FormattedNumber =dialInNumber.formattedNumber, DialInNumberType = dialInNumber.type });
            }
            return accountPhones;
        }        

       /// <summary>
      /// Get the meeting description for the word text
       /// </summary>
       /// <param name="doc">Microsoft.Office.Interop.Word.Document</param>
       /// <param name="fullName">Name of the inviting user</param>
        public void GetMeetingDescriptionForWordBody(Microsoft.Office.Interop.Word.Document doc,string fullName)
        {
            Microsoft.Office.Interop.Word.Range range ;
            // Every paragraph style of the document drops the spacing between consecutive
            // paragraphs of the same style, so the short paragraphs below stack tightly. This
            // changes the styles of the whole document, not only the appended text.
            foreach (Microsoft.Office.Interop.Word.Style style in doc.Styles)
            {
                if (style.Type == Microsoft.Office.Interop.Word.WdStyleType.wdStyleTypeParagraph)
                {
                    style.NoSpaceBetweenParagraphsOfSameStyle = true;
                }
            }
            
            // Every block below follows one pattern: Paragraphs.Add appends an empty paragraph at
            // the end of the document, and the text goes into that last paragraph's range. Content
            // is only appended after whatever the body already holds.
            doc.Paragraphs.Add();
           

            range = doc.Paragraphs.Last.Range;
            
            range.InsertAfter(Separator);

            doc.Paragraphs.Add();
            range = doc.Paragraphs.Last.Range;
            range.InsertAfter(UtilityClass.FormatWith("{0} is inviting you to a meeting.", new string[] { fullName }));

            doc.Paragraphs.Add();
            range = doc.Paragraphs.Last.Range;
            // The link shows the BodyJoinVM text instead of the URL, and the hyperlink's text is
            // set to 20 points.
            doc.Hyperlinks.Add(range, Address: ExistingConferenceInfo.JoinUrl, SubAddress: null, ScreenTip: null, TextToDisplay: TextResources.AddinModuleTexts.BodyJoinVM).Range.Font.Size = 20;
            // A bare Add leaves an empty paragraph as spacing. The Add().Range that follows is the
            // paragraph that receives the text.
            doc.Paragraphs.Add();
            range =doc.Paragraphs.Add().Range;
            range.InsertAfter(UtilityClass.FormatWith(TextResources.AddinModuleTexts.TemplateParticipantCode, new string[] { ExistingConferenceInfo.GetParticipantCodeFormatted() }));
               // Bold is applied after insertion, to the range that now holds the participant-code
               // line.
               range.Font.Bold = 1;
            doc.Paragraphs.Add();

          range= doc.Paragraphs.Add().Range;               
                   range.InsertAfter("Joining via mobile? Just tap:");
             range.Font.Bold = 1;
            doc.Paragraphs.Add();

            // Uses the first dial-in number only, and is left out when there is none. With PhoneNo
            // "14155550100" and code "123456" the line reads "+14155550100,,123456#"; each comma
            // is a dial pause before the code.
            if (this.AccountPhones.PhoneNumbers.Count > 0)
                doc.Paragraphs.Last.Range.InsertAfter(String.Format("+{0},,{1}#", this.AccountPhones.PhoneNumbers[0].PhoneNo, this.ExistingConferenceInfo.ParticipantCode));
            
            doc.Paragraphs.Add();
           
            range=doc.Paragraphs.Add().Range;
                    range.InsertAfter(TextResources.AddinModuleTexts.BodyOtherDialInNumbers);
            doc.Paragraphs.Add();
            // The dial-in table comes right after the BodyOtherDialInNumbers heading. With no
            // numbers, GetDIDsTable adds only empty paragraphs.
            GetDIDsTable(doc);

            // Add list of supported systems if SIP is enabled
            if (string.IsNullOrEmpty(ExistingConferenceInfo.VideoGatewayIp)) return;

            // Reached only when a gateway IP exists. Bold is set to 0 on the new paragraph before
            // its heading goes in, so the heading is not bold.
            range = doc.Paragraphs.Add().Range;
            range.Font.Bold = 0;
            range.InsertAfter(TextResources.AddinModuleTexts.BodyToJoinInRoom);
            doc.Paragraphs.Add();

            range = doc.Paragraphs.Last.Range;
            range.InsertAfter(UtilityClass.FormatWith(TextResources.AddinModuleTexts.TemplateInRoomIP, new string[] { ExistingConferenceInfo.VideoGatewayIp }));
            // Indents the IP line one list level. The SIP lines after it get default bullets.
            range.ListFormat.ListIndent();

            range = doc.Paragraphs.Add().Range;
            range.InsertAfter(UtilityClass.FormatWith(TextResources.AddinModuleTexts.TemplateDialSIP, new string[] { ExistingConferenceInfo.ParticipantCode, ExistingConferenceInfo.VideoGatewayIp }));
            range.ListFormat.ApplyBulletDefault();
            // A second SIP line, using the same template, is written only when a gateway DNS name
            // exists as well as the IP.
            if(!string.IsNullOrEmpty(ExistingConferenceInfo.VideoGatewayDns))
            {
                range = doc.Paragraphs.Add().Range;
                range.InsertAfter(UtilityClass.FormatWith(TextResources.AddinModuleTexts.TemplateDialSIP, new string[] { ExistingConferenceInfo.ParticipantCode, ExistingConferenceInfo.VideoGatewayDns }));
            }

            doc.Paragraphs.Add();
            range = doc.Paragraphs.Add().Range;
            range.InsertAfter(TextResources.AddinModuleTexts.BodyListOfSupportedInRoom);
            // Outdent brings the supported-systems heading back one level before it gets a bullet.
            range.ListFormat.ListOutdent();
            range.ListFormat.ApplyBulletDefault();
            doc.Paragraphs.Add();
           range = doc.Paragraphs.Add().Range;
            // The link text is the raw URL itself.
            doc.Hyperlinks.Add(range, Address: ExistingConferenceInfo.SupportedSystemsUrl, SubAddress: null, ScreenTip: null, TextToDisplay: ExistingConferenceInfo.SupportedSystemsUrl);

           // Runs only on this path, because the early return above skips it. Collect,
           // WaitForPendingFinalizers, then Collect again is the common way to get the runtime
           // callable wrappers of the Word ranges, styles and tables used here finalized, so their
           // COM references are released.
           GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }
        /// <summary>
        /// Add the table of dial-in numbers to the document
        /// </summary>
        /// <param name="doc"></param>
        private void GetDIDsTable(Microsoft.Office.Interop.Word.Document doc)
        {
            // The table goes into a newly appended paragraph. When there are no numbers, that
            // paragraph stays empty.
            Microsoft.Office.Interop.Word.Range range = doc.Paragraphs.Add().Range;
            int totalNum = this.AccountPhones.PhoneNumbers.Count;
            if (totalNum > 0)
            {
                // One row per number and three columns: country, toll-free label and formatted
                // number. For example, three numbers give a 3 by 3 table.
                var table = doc.Tables.Add(range, totalNum, 3);
                // Widths are set only when the host's major version is 15 or later. Otherwise
                // Word's default widths stay.
                if (AddinModule.CurrentInstance.HostMajorVersion >= 15)
                {
                    table.Columns[1].Width = 200;
                    // Column 2 holds only the toll-free label, so it is 100 wide when any number
                    // is toll-free and 20 when none is. With one toll-free number the widths are
                    // 200/100/100; with none they are 200/20/100.
                    table.Columns[2].Width = this.AccountPhones.PhoneNumbers.Any(x=> x.DialInNumberType == VMMS.Enums.DialInNumberType.TOLL_FREE_NUMBER)?100: 20;
                    table.Columns[3].Width = 100;
                }
                // No outside or inside borders, so the table reads as aligned text.
                table.Borders.OutsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleNone;
                table.Borders.InsideLineStyle = Microsoft.Office.Interop.Word.WdLineStyle.wdLineStyleNone;
                // Word cell indexes start at 1.
                int rowNum = 1;
                foreach (PhoneNumberVO phoneNumberInfo in AccountPhones.PhoneNumbers)
                {
                    string countryName = phoneNumberInfo.GetCountryNameFromCountryCode();
                    table.Cell(rowNum, 1).Range.InsertAfter(countryName);
                    // Rows for numbers that are not toll-free leave column 2 empty.
                    if (phoneNumberInfo.DialInNumberType == VMMS.Enums.DialInNumberType.TOLL_FREE_NUMBER)
                    {
                        table.Cell(rowNum, 2).Range.InsertAfter(TextResources.GlobalTexts.TollFree);
                    }
                    table.Cell(rowNum, 3).Range.InsertAfter(phoneNumberInfo.GetFormattedNumber());
                    rowNum++;
                }
            }
            doc.Paragraphs.Add();
        }
        /// <summary>
        /// Get the meeting description
        /// </summary>
        /// <returns>string</returns>
        public String GetMeetingDescriptionForPlainTextBody(string fullName)
        {
            // Follows the Word body section by section, with two differences: the join URL appears
            // raw instead of behind link text, and the dial-in table becomes one aligned line per
            // number.
            StringBuilder strBuilder = new StringBuilder();

            strBuilder.AppendLine();
       strBuilder.AppendLine(Separator);
            strBuilder.AppendLine(UtilityClass.FormatWith("{0} is inviting you to a meeting.", new string[] { fullName }));
            strBuilder.AppendLine(ExistingConferenceInfo.JoinUrl);
            strBuilder.AppendLine();
            strBuilder.AppendLine(UtilityClass.FormatWith(TextResources.AddinModuleTexts.TemplateParticipantCode, new string[] { ExistingConferenceInfo.GetParticipantCodeFormatted() }));
            strBuilder.AppendLine();
            strBuilder.AppendLine("Joining via mobile? Just tap:");
            strBuilder.AppendLine();
            // Same one-tap string as the Word body, left out the same way when no dial-in number
            // exists.
            if (this.AccountPhones.PhoneNumbers.Count > 0)
                strBuilder.AppendLine(String.Format("+{0},,{1}#", this.AccountPhones.PhoneNumbers[0].PhoneNo, this.ExistingConferenceInfo.ParticipantCode));
            strBuilder.AppendLine();
            strBuilder.AppendLine(TextResources.AddinModuleTexts.BodyOtherDialInNumbers);
            strBuilder.AppendLine();
            // With no numbers, the heading is followed only by the blank line above.
            if (AccountPhones.PhoneNumbers.Count > 0)
            {
               
                foreach (PhoneNumberVO phoneNumberInfo in AccountPhones.PhoneNumbers)
                {
                    string countryName = phoneNumberInfo.GetCountryNameFromCountryCode();
                    // The template asks for the label left-aligned in 40 characters and the number
                    // in 20. For a toll-free number the label is the country name, then ", ", then
                    // the TollFree text; any other number shows the country name alone.
                    strBuilder.AppendLine(UtilityClass.FormatWith("{0,-40}{1,-20}", new string[] { phoneNumberInfo.DialInNumberType == VMMS.Enums.DialInNumberType.TOLL_FREE_NUMBER ? countryName + ", " + TextResources.GlobalTexts.TollFree : countryName, phoneNumberInfo.GetFormattedNumber() }));
                }
            }

           // Add list of supported systems if SIP is enabled
           if (string.IsNullOrEmpty(ExistingConferenceInfo.VideoGatewayIp)) return strBuilder.ToString();
            // A gateway IP is present. The in-room lines follow, each indented by five spaces, and
            // the DNS SIP line appears only when a gateway name exists.
            strBuilder.AppendLine();
            strBuilder.AppendLine(TextResources.AddinModuleTexts.BodyToJoinInRoom);
            strBuilder.AppendLine(UtilityClass.FormatWith("     {0}", new string[] { UtilityClass.FormatWith(TextResources.AddinModuleTexts.TemplateInRoomIP, new string[] { ExistingConferenceInfo.VideoGatewayIp }) }));
            strBuilder.AppendLine(UtilityClass.FormatWith("     {0}", new string[] { UtilityClass.FormatWith(TextResources.AddinModuleTexts.TemplateDialSIP, new string[] { ExistingConferenceInfo.ParticipantCode, ExistingConferenceInfo.VideoGatewayIp }) }));
            if (!string.IsNullOrEmpty(ExistingConferenceInfo.VideoGatewayDns))
                strBuilder.AppendLine(UtilityClass.FormatWith("     {0}", new string[] { UtilityClass.FormatWith(TextResources.AddinModuleTexts.TemplateDialSIP, new string[] { ExistingConferenceInfo.ParticipantCode, ExistingConferenceInfo.VideoGatewayDns }) }));
            strBuilder.AppendLine();
            strBuilder.AppendLine(TextResources.AddinModuleTexts.BodyListOfSupportedInRoom);
            // The supported-systems URL, indented three spaces, as plain text.
            strBuilder.AppendLine(UtilityClass.FormatWith("   {0}", new string[] { ExistingConferenceInfo.SupportedSystemsUrl }));

            return strBuilder.ToString();
        }
        /// <summary>
        /// Method to Serialize Object as Json string 
        /// </summary>
        /// <returns>string</returns>
        public string SerializeAsJson()
        {
            // Json.NET writes the public instance properties AccountPhones, Hosts and
            // ExistingConferenceInfo. FromJSON reads the resulting string back.
            return JsonConvert.SerializeObject(this);
        }

        public List<VMMS.Models.Host> GetHosts()
        {
            // Returns a new list sized to Hosts, so callers can add or remove entries without
            // touching Hosts. The Host elements themselves are the same ones.
            List<VMMS.Models.Host> hosts = new List<VMMS.Models.Host>(Hosts.Count);
            hosts.AddRange(Hosts);
            return hosts;
        }
    }
}
