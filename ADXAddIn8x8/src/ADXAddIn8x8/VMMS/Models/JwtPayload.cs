/*
 * Holds the sub and cid claims; sub becomes the contact id for profile requests.
 */
namespace ADXAddIn8x8.VMMS.Models
{
    public class JwtPayload
    {
        public string sub { get; set; }

        public string cid { get; set; }
    }
}
