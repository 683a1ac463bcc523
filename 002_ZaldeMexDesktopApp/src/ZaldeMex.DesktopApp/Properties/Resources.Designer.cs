namespace ZaldeMex.DesktopApp.Properties {
    using System;
    
    
    /// <summary>
    ///   Οι πόροι της εφαρμογής (εικόνες, εικονίδια, κείμενα) του Resources.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZaldeMex.DesktopApp.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap about_icon {
            get {
                object obj = ResourceManager.GetObject("about_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap advanced_view_close {
            get {
                object obj = ResourceManager.GetObject("advanced_view_close", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap advanced_view_open {
            get {
                object obj = ResourceManager.GetObject("advanced_view_open", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap AvailableUpdateHeaderIcon {
            get {
                object obj = ResourceManager.GetObject("AvailableUpdateHeaderIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap BrowseButton {
            get {
                object obj = ResourceManager.GetObject("BrowseButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap check_light {
            get {
                object obj = ResourceManager.GetObject("check_light", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckboxChecked {
            get {
                object obj = ResourceManager.GetObject("CheckboxChecked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckboxCheckedOpen {
            get {
                object obj = ResourceManager.GetObject("CheckboxCheckedOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckboxNull {
            get {
                object obj = ResourceManager.GetObject("CheckboxNull", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckboxNullOpen {
            get {
                object obj = ResourceManager.GetObject("CheckboxNullOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckboxOpenNo {
            get {
                object obj = ResourceManager.GetObject("CheckboxOpenNo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckboxOpenYes {
            get {
                object obj = ResourceManager.GetObject("CheckboxOpenYes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckboxUnchecked {
            get {
                object obj = ResourceManager.GetObject("CheckboxUnchecked", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CheckboxUncheckedOpen {
            get {
                object obj = ResourceManager.GetObject("CheckboxUncheckedOpen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CloseHover {
            get {
                object obj = ResourceManager.GetObject("CloseHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CloseNormal {
            get {
                object obj = ResourceManager.GetObject("CloseNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap companyLogoNoText {
            get {
                object obj = ResourceManager.GetObject("companyLogoNoText", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ConnectorLogo {
            get {
                object obj = ResourceManager.GetObject("ConnectorLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ConnectorLogo1 {
            get {
                object obj = ResourceManager.GetObject("ConnectorLogo1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap disconnected_icon {
            get {
                object obj = ResourceManager.GetObject("disconnected_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icon_cancel {
            get {
                object obj = ResourceManager.GetObject("icon_cancel", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icon_edit {
            get {
                object obj = ResourceManager.GetObject("icon_edit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icon_save {
            get {
                object obj = ResourceManager.GetObject("icon_save", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IconDone {
            get {
                object obj = ResourceManager.GetObject("IconDone", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icons8_clapperboard_24 {
            get {
                object obj = ResourceManager.GetObject("icons8_clapperboard_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icons8_google_24 {
            get {
                object obj = ResourceManager.GetObject("icons8_google_24", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap icons8_information_16 {
            get {
                object obj = ResourceManager.GetObject("icons8_information_16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IconSyncing {
            get {
                object obj = ResourceManager.GetObject("IconSyncing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IconUser {
            get {
                object obj = ResourceManager.GetObject("IconUser", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IconWarning {
            get {
                object obj = ResourceManager.GetObject("IconWarning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IncompatibleUpdateHeaderIcon {
            get {
                object obj = ResourceManager.GetObject("IncompatibleUpdateHeaderIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap InfoButton {
            get {
                object obj = ResourceManager.GetObject("InfoButton", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap InfoButtonHover {
            get {
                object obj = ResourceManager.GetObject("InfoButtonHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap loader_dark {
            get {
                object obj = ResourceManager.GetObject("loader_dark", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap loader_light {
            get {
                object obj = ResourceManager.GetObject("loader_light", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap MinimizeHover {
            get {
                object obj = ResourceManager.GetObject("MinimizeHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap MinimizeNormal {
            get {
                object obj = ResourceManager.GetObject("MinimizeNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap NoUpdateHeaderIcon {
            get {
                object obj = ResourceManager.GetObject("NoUpdateHeaderIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionDigitalActive {
            get {
                object obj = ResourceManager.GetObject("OptionDigitalActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionDigitalHover {
            get {
                object obj = ResourceManager.GetObject("OptionDigitalHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionDigitalNormal {
            get {
                object obj = ResourceManager.GetObject("OptionDigitalNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionHasUpdateActive {
            get {
                object obj = ResourceManager.GetObject("OptionHasUpdateActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionHasUpdateHover {
            get {
                object obj = ResourceManager.GetObject("OptionHasUpdateHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionHasUpdateNormal {
            get {
                object obj = ResourceManager.GetObject("OptionHasUpdateNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionNotificationsActive {
            get {
                object obj = ResourceManager.GetObject("OptionNotificationsActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionNotificationsHover {
            get {
                object obj = ResourceManager.GetObject("OptionNotificationsHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionNotificationsNormal {
            get {
                object obj = ResourceManager.GetObject("OptionNotificationsNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionNoUpdateActive {
            get {
                object obj = ResourceManager.GetObject("OptionNoUpdateActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionNoUpdateHover {
            get {
                object obj = ResourceManager.GetObject("OptionNoUpdateHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionNoUpdateNormal {
            get {
                object obj = ResourceManager.GetObject("OptionNoUpdateNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionSettingsActive {
            get {
                object obj = ResourceManager.GetObject("OptionSettingsActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionSettingsHover {
            get {
                object obj = ResourceManager.GetObject("OptionSettingsHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionSettingsNormal {
            get {
                object obj = ResourceManager.GetObject("OptionSettingsNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionSyncActive {
            get {
                object obj = ResourceManager.GetObject("OptionSyncActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionSyncHover {
            get {
                object obj = ResourceManager.GetObject("OptionSyncHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionSyncNormal {
            get {
                object obj = ResourceManager.GetObject("OptionSyncNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionUploadActive {
            get {
                object obj = ResourceManager.GetObject("OptionUploadActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionUploadHover {
            get {
                object obj = ResourceManager.GetObject("OptionUploadHover", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap OptionUploadNormal {
            get {
                object obj = ResourceManager.GetObject("OptionUploadNormal", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap preloader_large_dark_bg {
            get {
                object obj = ResourceManager.GetObject("preloader_large_dark_bg", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap SolCloudLogo {
            get {
                object obj = ResourceManager.GetObject("SolCloudLogo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon SystemTray {
            get {
                object obj = ResourceManager.GetObject("SystemTray", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon SystemTrayDisconnected {
            get {
                object obj = ResourceManager.GetObject("SystemTrayDisconnected", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon SystemTrayNotifications {
            get {
                object obj = ResourceManager.GetObject("SystemTrayNotifications", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon SystemTraySyncing {
            get {
                object obj = ResourceManager.GetObject("SystemTraySyncing", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Icon SystemTrayWarning {
            get {
                object obj = ResourceManager.GetObject("SystemTrayWarning", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap WarningUpdateHeaderIcon {
            get {
                object obj = ResourceManager.GetObject("WarningUpdateHeaderIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        /// <summary>
        ///   Τα κείμενα των ερωτήσεων (απαντήσεις χρήστη).
        /// </summary>
        internal static class Resource {
            
            internal static string replies_delete {
                get {
                    return ResourceManager.GetString("replies_delete", resourceCulture);
                }
            }
        }
    }
}
