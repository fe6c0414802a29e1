/*
 * Holds a meeting invitation as plain properties: conference identifiers, an optional passcode,
 * the invite text in plain and HTML forms, and its URL.
 */
namespace Common.Models {

    public class JitsiInvite {
        public string conference { get; set; }
        public string fqn { get; set; }
        public bool hasPasscode { get; set; }
        public string htmlInvite { get; set; }
        public string id { get; set; }
        public string passcode { get; set; }
        public string textInvite { get; set; }
        public string url { get; set; }
    }
}
