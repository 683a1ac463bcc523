/*
 * Gathers the application's branding bitmaps and customization hooks into one singleton,
 * poZeusAssets, which is created when the type is first used. On creation it looks for an optional
 * Apps\Libs\Zeus.Assets.dll under the base directory and reads bitmaps from static properties of
 * its resource type by reflection. If that assembly has its own poZeusAssetSetup subclass, it
 * replaces the default setup. The setup's virtual members then supply overriding bitmaps, the
 * login form kind, culture, splash and login texts, list filters and an extra assembly resolver.
 * AssemblyResolve tries a fixed mapping of device-driver assemblies to 32- or 64-bit folders first
 * and only then asks the setup.
 */
#region Using Directives

using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

#endregion

namespace Fenvovia.Libs.Base.Helpers
{
    #region poZeusAssetSetup

    /// <summary>
    /// Base customization object: every virtual member except GetApplicationCulture returns a
    /// neutral default (null, 0, a default object, the input unchanged or an empty hook), so a
    /// subclass overrides only what it needs.
    /// </summary>
    public class poZeusAssetSetup
    {
        #region Internal Classes

        /// <summary>
        /// Splash settings fixed at construction, since every setter is private; the default
        /// arguments describe an inactive screen.
        /// </summary>
        public class poFluentSplashScreen
        {
            #region Public Properties

            public bool Active { get; private set; }

            public string Title { get; private set; }
            public string Subtitle { get; private set; }
            public string RightFooter { get; private set; }
            public string LeftFooter { get; private set; }

            public Color OpacityColor { get; private set; }
            public int Opacity { get; private set; }

            public Image CompanyLogo { get; private set; }

            #endregion

            #region Constructor

            /// <summary>
            /// Only OpacityColor gets a substitute, a null colour becoming Color.Black; Opacity
            /// defaults to 255 and is stored as given, and the texts and logo may stay null.
            /// </summary>
            public poFluentSplashScreen(bool active = false,
                                        string title = null,
                                        string subtitle = null,
                                        string rightFooter = null,
                                        string leftFooter = null,
                                        Color? opacityColor = null, int opacity = 255,
                                        Image companyLogo = null)
            {
                Active = active;

                Title = title;
                Subtitle = subtitle;
                RightFooter = rightFooter;
                LeftFooter = leftFooter;

                OpacityColor = opacityColor ?? Color.Black;
                Opacity = opacity;

                CompanyLogo = companyLogo;
            }

            #endregion
        }

        public class poLogin2
        {
            #region Public Properties

            public string Header1Text { get; set; }
            public string Header2Text { get; set; }
            public string Copyright1 { get; set; }
            public string Copyright2 { get; set; }

            #endregion

            #region Constructor

            public poLogin2()
            {
                Header1Text = "Fenvovia Platform";
                Header2Text = "Applications Suite";
                Copyright1 = "Copyright © 2020 Example Software";
                Copyright2 = "All Rights reserved";
            }

            #endregion
        }

        #endregion

        #region Private Fields

        private bool _ShowLoginInfoA;
        private bool _ShowLoginInfoB;

        private bool _EmbeddedOnly;

        private List<string> _LoginInfosA;
        private List<string> _LoginInfosB;

        private System.Globalization.CultureInfo _CurrentCulture;

        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public poZeusAssetSetup()
        {
            // Created first, so ExtensionElements is already non-null when the virtual
            // GetApplicationCulture runs below; its setter is private and this is the only
            // assignment.
            _ExtensionElements = new Dictionary<string, string>();

            // GetApplicationCulture is virtual and called from this constructor, so a subclass
            // override runs before the subclass constructor body has run.
            CurrentCulture = GetApplicationCulture();

            // Both login-info flags start true and both lists start empty rather than null.
            ShowLoginInfoA = true;
            ShowLoginInfoB = true;

            LoginInfosA = new List<string>();
            LoginInfosB = new List<string>();
        }

        #endregion

        #region Public Properties

        public bool ShowLoginInfoA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ShowLoginInfoA; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ShowLoginInfoA = value; }
        }

        public bool ShowLoginInfoB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ShowLoginInfoB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _ShowLoginInfoB = value; }
        }

        public bool EmbeddedOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _EmbeddedOnly; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _EmbeddedOnly = value; }
        }

        public List<string> LoginInfosA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _LoginInfosA; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _LoginInfosA = value; }
        }

        public List<string> LoginInfosB
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _LoginInfosB; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _LoginInfosB = value; }
        }

        public System.Globalization.CultureInfo CurrentCulture
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _CurrentCulture; }
            // Settable only inside this assembly; other code changes the culture through
            // ReloadApplicationCulture, which also raises OnCultureInfoChanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set { _CurrentCulture = value; }
        }

        #endregion

        #region Public Virtual Properties

        /// <summary>
        /// Both descriptive names are null unless a subclass overrides them.
        /// </summary>
        public virtual string ApplicationName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        public virtual string ApplicationDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        #endregion

        #region Public Visual Properties

        private Dictionary<string, string> _ExtensionElements;

        public Dictionary<string, string> ExtensionElements
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _ExtensionElements; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _ExtensionElements = value; }
        }

        /// <summary>
        /// Returns a new inactive splash with default values on each read, so a subclass must
        /// override this getter to turn the splash on.
        /// </summary>
        public virtual poFluentSplashScreen FluentSplashScreen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new poFluentSplashScreen(); }
        }

        /// <summary>
        /// A new poLogin2 is built on every read, so values set on a returned object are not seen
        /// by the next read; override the getter to supply other texts.
        /// </summary>
        public virtual poLogin2 Login2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new poLogin2(); }
        }

        #endregion

        #region Public / Protected Methods

        #region Filter Work Areas / Schema Applications

        /// <summary>
        /// Filtering hook: the base returns the same array reference unchanged, so nothing is
        /// removed unless a subclass overrides it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Fenvovia.Libs.Config.poWorkArea[] FilterWorkAreas(Fenvovia.Libs.Config.poWorkArea[] workAreas)
        {
            return workAreas;
        }

        /// <summary>
        /// Same pass-through rule for schema applications.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Schema.poSchemaApplication[] FilterSchemaApplications(Schema.poSchemaApplication[] schemaApplications)
        {
            return schemaApplications;
        }

        #endregion

        #region AssemblyResolveEventHandler

        /// <summary>
        /// Fallback resolver that poZeusAssets.AssemblyResolve asks after its own driver mapping;
        /// null here means this setup resolves nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Assembly AssemblyResolveEventHandler(Object sender, ResolveEventArgs args)
        {
            return null;
        }

        #endregion

        #region GetApplicationBitmap

        /// <summary>
        /// Asked for each of the seven asset names poZeusAssets uses, such as "Logo"; returning
        /// null keeps the bitmap loaded from the assets resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Bitmap GetApplicationBitmap(string key)
        {
            return null;
        }

        #endregion

        #region OnCultureInfoChanged

        /// <summary>
        /// Stores the new culture before raising the hook, so an OnCultureInfoChanged override
        /// reads the updated CurrentCulture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ReloadApplicationCulture(System.Globalization.CultureInfo culture)
        {
            CurrentCulture = culture;

            OnCultureInfoChanged();
        }

        /// <summary>
        /// Empty hook for subclasses; it runs only from ReloadApplicationCulture, not when the
        /// constructor sets the first culture.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCultureInfoChanged()
        {
        }

        #endregion

        #region GetApplicationCulture

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual System.Globalization.CultureInfo GetApplicationCulture()
        {
            // Reads the "data" item of the explorer config; this lookup sits outside the try, so
            // its exceptions reach the caller, which is the constructor.
            Fenvovia.Libs.Config.poExplorerConfigItem cfgDefaults = Config.poConfigFactory.Instance.Create<Fenvovia.Libs.Config.poExplorerConfigItem>().GetOrCreate("data");

            try
            {
                // Example: a CultureUIName of "de-DE" returns that culture; a null or empty name,
                // or one the CultureInfo constructor rejects, falls through to the current
                // thread's culture.
                if (!String.IsNullOrEmpty(cfgDefaults.CultureUIName))
                {
                    return new System.Globalization.CultureInfo(cfgDefaults.CultureUIName);
                }
            }
            catch (Exception ex)
            {
                // A rejected culture name is passed to poSys.SilentException instead of being
                // thrown, and the thread-culture fallback below is used.
                poSys.SilentException(ex);
            }

            return System.Threading.Thread.CurrentThread.CurrentCulture;
        }

        #endregion

        #region GetLoginFormKind

        /// <summary>
        /// Read once by poZeusAssets during its construction and stored in its LoginFormKind; 0 is
        /// the base value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetLoginFormKind()
        {
            return 0;
        }

        #endregion

        #endregion
    }

    #endregion

    // --

    #region poZeusAssets

    public class poZeusAssets
    {
        #region Public Constructors

        /// <summary>
        /// Runs once before the type is first used, so Instance is already set when any code reads
        /// it, and all asset loading happens inside this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static poZeusAssets()
        {
            Instance = new poZeusAssets();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private poZeusAssets()
        {
            // The default setup goes in first, so Setup is usable when the assets assembly is
            // absent or has no setup type.
            Setup = new poZeusAssetSetup();

            // Resolved against the application base directory, not the current working directory.
            String asmPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Apps\Libs\Zeus.Assets.dll");

            if (File.Exists(asmPath))
            {
                Assembly asmAssets = Assembly.LoadFrom(asmPath);

                // A missing resource type or property leaves the matching bitmap null; the
                // properties are static, hence the null target in GetValue, and a value that is
                // not a Bitmap also gives null through the as cast.
                Type resourcesType = asmAssets.GetType("Zeus.Assets.MainResources");

                if (resourcesType != null)
                {
                    PropertyInfo prpBitmap;

                    prpBitmap = resourcesType.GetProperty("StartSplash_b");
                    if (prpBitmap != null)
                    {
                        StartSplash_b = prpBitmap.GetValue(null, null) as Bitmap;
                    }

                    prpBitmap = resourcesType.GetProperty("Login");
                    if (prpBitmap != null)
                    {
                        Login = prpBitmap.GetValue(null, null) as Bitmap;
                    }

                    prpBitmap = resourcesType.GetProperty("LoginSplash");
                    if (prpBitmap != null)
                    {
                        LoginSplash = prpBitmap.GetValue(null, null) as Bitmap;
                    }

                    prpBitmap = resourcesType.GetProperty("Logo");
                    if (prpBitmap != null)
                    {
                        Logo = prpBitmap.GetValue(null, null) as Bitmap;
                    }

                    prpBitmap = resourcesType.GetProperty("TouchLogo");
                    if (prpBitmap != null)
                    {
                        TouchLogo = prpBitmap.GetValue(null, null) as Bitmap;
                    }

                    prpBitmap = resourcesType.GetProperty("TouchLoginSplash");
                    if (prpBitmap != null)
                    {
                        TouchLoginSplash = prpBitmap.GetValue(null, null) as Bitmap;
                    }

                    prpBitmap = resourcesType.GetProperty("WaitSplash");
                    if (prpBitmap != null)
                    {
                        WaitSplash = prpBitmap.GetValue(null, null) as Bitmap;
                    }
                }

                // Looked up even when the resource type is missing; it must derive from
                // poZeusAssetSetup and have a public parameterless constructor, because Setup is
                // used without a null check right after.
                Type assetSetupType = asmAssets.GetType("Zeus.Assets.ZeusAssetSetup");
                if (assetSetupType != null)
                {
                    Setup = Activator.CreateInstance(assetSetupType) as poZeusAssetSetup;
                }
            }

            // Taken once, after Setup may have been replaced, so assigning Setup later does not
            // change LoginFormKind.
            LoginFormKind = Setup.GetLoginFormKind();

            Bitmap btmpApplication;

            // Setup bitmaps take priority: each non-null result overwrites the resource bitmap for
            // the same key, while null keeps it. Example: if the resources give Logo and the setup
            // also returns one for "Logo", the setup's bitmap is kept.
            btmpApplication = Setup.GetApplicationBitmap("StartSplash_b");
            if (btmpApplication != null)
            {
                StartSplash_b = btmpApplication;
            }

            btmpApplication = Setup.GetApplicationBitmap("Login");
            if (btmpApplication != null)
            {
                Login = btmpApplication;
            }

            btmpApplication = Setup.GetApplicationBitmap("LoginSplash");
            if (btmpApplication != null)
            {
                LoginSplash = btmpApplication;
            }

            btmpApplication = Setup.GetApplicationBitmap("Logo");
            if (btmpApplication != null)
            {
                Logo = btmpApplication;
            }

            btmpApplication = Setup.GetApplicationBitmap("TouchLogo");
            if (btmpApplication != null)
            {
                TouchLogo = btmpApplication;
            }

            btmpApplication = Setup.GetApplicationBitmap("TouchLoginSplash");
            if (btmpApplication != null)
            {
                TouchLoginSplash = btmpApplication;
            }

            btmpApplication = Setup.GetApplicationBitmap("WaitSplash");
            if (btmpApplication != null)
            {
                WaitSplash = btmpApplication;
            }
        }

        #endregion

        #region Private Event Handler

        /// <summary>
        /// Maps a few device-driver assembly names to folders under Fenvovia\3rdParty\Devices that
        /// match the process bitness and loads from there; any other name gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Assembly AssemblyResolveEventHandler(Object sender, ResolveEventArgs args)
        {
            // Import Verifone Drivers

            AssemblyName assemblyName = new AssemblyName(args.Name);
            String assemblyShortName = assemblyName.Name;

            String fullPath = null;

            // Case-insensitive match with a fixed file name; IntPtr.Size is 4 in a 32-bit process
            // and 8 in a 64-bit one, which picks the _x32 or _x64 folder.
            if (String.Compare(assemblyShortName, "SerialInterface_NET_Dll", true) == 0)
            {
                String dllName = "SerialInterface_NET_Dll.dll";

                if (IntPtr.Size == 4)
                {
                    fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Fenvovia\3rdParty\Devices\Eft\Verifone\SerialInterface_x32", dllName);
                }
                else if (IntPtr.Size == 8)
                {
                    fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Fenvovia\3rdParty\Devices\Eft\Verifone\SerialInterface_x64", dllName);
                }
            }

            // Import Wacom Drivers

            if (assemblyShortName.StartsWith("Florentis.Interop"))
            {
                // The prefix test above is case-sensitive and covers every assembly whose name
                // starts with it, each loaded from its short name plus ".dll".
                String dllName = assemblyShortName + ".dll";

                if (IntPtr.Size == 4)
                {
                    fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Fenvovia\3rdParty\Devices\ElectronicSignatures\Wacom\WacomGSS_x32", dllName);
                }
                else if (IntPtr.Size == 8)
                {
                    fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Fenvovia\3rdParty\Devices\ElectronicSignatures\Wacom\WacomGSS_x64", dllName);
                }
            }

            // Import Signotec Drivers

            if (String.Compare(assemblyShortName, "STPadLibNet", true) == 0)
            {
                // Case-insensitive match again, with the same per-bitness folder choice and the
                // file named after the requested assembly.
                String dllName = assemblyShortName + ".dll";

                if (IntPtr.Size == 4)
                {
                    fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Fenvovia\3rdParty\Devices\ElectronicSignatures\Signotec\STPadLibNet_x32", dllName);
                }
                else if (IntPtr.Size == 8)
                {
                    fullPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Fenvovia\3rdParty\Devices\ElectronicSignatures\Signotec\STPadLibNet_x64", dllName);
                }

                // Appends the chosen folder to this process's PATH so native libraries placed
                // beside the assembly can be found by the DLL search; this happens again on every
                // resolve of this name.
                Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH") + ";" + Path.GetDirectoryName(fullPath));
            }

            // Full Path

            if (fullPath != null)
            {
                // Loads from the chosen file; a missing file makes this throw rather than return
                // null.
                return Assembly.UnsafeLoadFrom(fullPath);
            }

            return null;
        }

        #endregion

        #region Public Singleton

        private static poZeusAssets _Instance;

        public static poZeusAssets Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Instance; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _Instance = value; }
        }

        #endregion

        #region Public Assets

        /// <summary>
        /// Each asset stays null unless the resources or the setup supplied it.
        /// </summary>
        private Bitmap _StartSplash_b;
        private Bitmap _Login;
        private Bitmap _LoginSplash;
        private Bitmap _Logo;
        private Bitmap _TouchLogo;
        private Bitmap _TouchLoginSplash;
        private Bitmap _WaitSplash;

        #endregion

        #region Public Properties

        public Bitmap StartSplash_b
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _StartSplash_b; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _StartSplash_b = value; }
        }

        public Bitmap Login
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Login; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Login = value; }
        }

        public Bitmap LoginSplash
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _LoginSplash; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _LoginSplash = value; }
        }

        public Bitmap Logo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _Logo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _Logo = value; }
        }

        public Bitmap TouchLogo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TouchLogo; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _TouchLogo = value; }
        }

        public Bitmap TouchLoginSplash
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _TouchLoginSplash; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _TouchLoginSplash = value; }
        }

        public Bitmap WaitSplash
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _WaitSplash; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _WaitSplash = value; }
        }

        /// <summary>
        /// Replaceable after construction; AssemblyResolve uses whatever Setup currently holds, but
        /// the bitmaps and LoginFormKind keep what the setup gave during construction.
        /// </summary>
        public poZeusAssetSetup Setup { get; set; }

        public int LoginFormKind { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The built-in driver mapping wins; the setup's resolver is asked only when it returns
        /// null, and a null Setup also yields null, which tells the runtime no assembly was found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Assembly AssemblyResolve(Object sender, ResolveEventArgs args)
        {
            Assembly mainAssembly = AssemblyResolveEventHandler(sender, args);
            if (mainAssembly != null)
            {
                return mainAssembly;
            }

            return Setup?.AssemblyResolveEventHandler(sender, args);
        }

        /// <summary>
        /// No body: any call through Instance has already triggered the static constructor and with
        /// it all asset loading.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Check()
        {
        }

        #endregion
    }

    #endregion
}
