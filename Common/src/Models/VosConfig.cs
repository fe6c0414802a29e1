/*
 * Nested configuration: lists of meeting URLs and name-match strings, each null unless set.
 */
using System.Collections.Generic;

namespace Common.Models
{   
    public class VosConfig
    {
        public MultipleConfigurations multipleConfigurations { get; set; }
    }

    public class MultipleConfigurations
    {
        public List<string> ccmsMeetingUrls { get; set; }
        public List<string> jitsiMeetingUrls { get; set; }
        public List<string> plantronicsNameMatch { get; set; }
    }
}
