/*
 * Plain data holder with three HybridPage strings, a page name, an Allow flag, image bytes and a
 * description. It has no logic.
 */
namespace Fenvovia.Libs.Base.Mobile {
    public class poPdaHooks {
        public string HybridPageID { get; set; }
        public string HybridPageName { get; set; }
        public string HybridPageUpID { get; set; }
        public bool Allow { get; set; }
        public string PageName { get; set; }
        public byte[] Image { get; set; }
        public string Description { get; set; }
    }
}
