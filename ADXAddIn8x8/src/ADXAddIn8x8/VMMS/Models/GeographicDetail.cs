/*
 * Describes one location and region of a video room, with a default flag.
 */
namespace ADXAddIn8x8.VMMS.Models
{
    public class GeographicDetail
    {
        public bool defaultFlg { get; set; }
        public string location { get; set; }
        public string region { get; set; }
    }
}
