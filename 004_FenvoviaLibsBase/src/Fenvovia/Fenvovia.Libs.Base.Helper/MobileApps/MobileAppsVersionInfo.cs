/*
 * Holds an app name paired with its app store application identifier.
 */
namespace Fenvovia.Libs.Base.Helpers.MobileApps
{
    public class poMobileAppsVersionDetails
    {
        public string App { get; set; }
        public string AppStoreApplID { get; set; }
    }
}
