/*
 * Scans documents through the WIA automation library, or through an AxFiScn control, and turns the
 * scanned pages into JPEG files in a target folder. One shared instance, obtained through Get,
 * holds an error-message table, a format-to-extension table and whether WIA 2.0 is in use, and it
 * records the last resolution and folder name used. On the WIA path, Scan connects to the device,
 * calls DevicePrepare to write document handling, colour depth and resolution onto the scan item,
 * and runs the transfer on a background task under a timeout. It then passes the image to
 * SaveScannedImages, which writes single or paired pages as JPEGs and can stamp a review marker
 * through SetSendForReviewExif. GetWiaError turns WIA COM failures into readable messages, and
 * both scan paths start the pre-processing worker at the end when the application enables it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WIA;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using ZaldeMex.DesktopApp.Classes;
using ZaldeMex.DesktopApp.Helpers;
using System.Threading;
using System.Threading.Tasks;

namespace WIA
{
    public sealed partial class ScannerHelper
    {
        /// <summary>
        /// Created lazily by Get. The constructor is private, so Get is the only way to obtain an
        /// instance.
        /// </summary>
        private static ScannerHelper _instance;
        /// <summary>
        /// Set once in the constructor: true when the OS major version is 6 or higher. Scan uses it
        /// to request TIFF instead of BMP from Transfer.
        /// </summary>
        private readonly bool _useWIA20;
        /// <summary>
        /// Maps WIA error codes to user messages for GetWiaError. Destination and
        /// NetworkReservationFailed have no entry, so for those codes GetWiaError returns the enum
        /// name.
        /// </summary>
        private Dictionary<WiaError, string> dictionary;
        /// <summary>
        /// Maps each ScanImageFormat GUID to a file extension. SaveScannedImages looks up only the
        /// JPEG entry, which gives ".jpg".
        /// </summary>
        private Dictionary<string, string> Guids;

        /// <summary>
        /// Written by DevicePrepare with the resolution its retry loop stopped at, which can differ
        /// from the dpi the caller asked for.
        /// </summary>
        public int LastUsedDpi;

        /// <summary>
        /// Holds only the last segment of the save folder, e.g. "...\Invoices\" gives "Invoices".
        /// ScanFujitsu uses it as the prefix of the output file name.
        /// </summary>
        public string LastUsedSaveFolder;


        /// <summary>
        /// The negative values are COM error codes as they appear in COMException.ErrorCode.
        /// GetWiaError casts a code to this enum, and Scan compares codes against the value of
        /// PaperEmpty.
        /// </summary>
        public enum WiaError
        {
            GeneralError = -2145320959,
            PaperJam = -2145320958,
            PaperEmpty = -2145320957,
            PaperProblem = -2145320956,
            Offline = -2145320955,
            Busy = -2145320954,
            WarmingUp = -2145320953,
            UserIntervention = -2145320952,
            ItemDeleted = -2145320951,
            DeviceCommunication = -2145320950,
            InvalidCommand = -2145320949,
            IncorrectHardwareSetting = -2145320948,
            DeviceLocked = -2145320947,
            ExceptionInDriver = -2145320946,
            InvalidDriverResponse = -2145320945,
            CoverOpen = -2145320944,
            LampOff = -2145320943,
            Destination = -2145320942,
            NetworkReservationFailed = -2145320941,
            NoDeviceAvailable = -2145320939
        }

        /// <summary>
        /// Immutable record built by GetScanners or GetScanner. It pairs the WIA DeviceInfo with
        /// its id, its display name and the flag that selects the ScanFujitsu path.
        /// </summary>
        public class ScannerDevice
        {
            private readonly DeviceInfo _deviceInfo;
            private readonly string _id;
            private readonly string _name;
            private readonly bool _useFujitsuSDK;

            public DeviceInfo DeviceInfo
            {
                get
                {
                    return this._deviceInfo;
                }
            }

            public string DeviceID
            {
                get
                {
                    return this._id;
                }
            }

            public string Name
            {
                get
                {
                    return this._name;
                }
            }

            public bool UseFujitsuSDK
            {
                get
                {
                    return this._useFujitsuSDK;
                }
            }

            /// <summary>
            /// Internal, so devices come only from the lookup methods, which compute useFujitsuSDK
            /// from the manufacturer and the name.
            /// </summary>
            internal ScannerDevice(string deviceID, string name, DeviceInfo deviceInfo, bool useFujitsuSDK)
            {
                this._id = deviceID;
                this._name = name;
                this._deviceInfo = deviceInfo;
                this._useFujitsuSDK = useFujitsuSDK;
            }
        }

        #region ScanImageFormat class
        /// <summary>
        /// Scan Image Format constants.
        /// </summary>
        public sealed class ScanImageFormat
        {
            /// <summary>
            /// Windows Bitmap (BMP) image format.
            /// </summary>
            public const string wiaFormatBMP = "{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}";
            /// <summary>
            /// Graphics Interchange Format (GIF) image format.
            /// </summary>
            public const string wiaFormatGIF = "{B96B3CB0-0728-11D3-9D7B-0000F81EF32E}";
            /// <summary>
            /// Joint Photographic Experts Group (JPEG) image format.
            /// </summary>
            public const string wiaFormatJPEG = "{B96B3CAE-0728-11D3-9D7B-0000F81EF32E}";
            /// <summary>
            /// Portable Network Graphics (PNG) image format.
            /// </summary>
            public const string wiaFormatPNG = "{B96B3CAF-0728-11D3-9D7B-0000F81EF32E}";
            /// <summary>
            /// Tag Image File Format (TIFF) image format.
            /// </summary>
            public const string wiaFormatTIFF = "{B96B3CB1-0728-11D3-9D7B-0000F81EF32E}";
        }
        #endregion

        /// <summary>
        /// Fills both lookup tables, then picks the WIA mode from the OS major version. Below
        /// version 6 it probes by creating a DeviceManager. If that throws a COMException, it
        /// registers WIAAut.dll silently through Cmd, which blocks until regsvr32 ends or Cmd's
        /// 30-minute wait runs out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScannerHelper()
        {
            this.dictionary = new Dictionary<ScannerHelper.WiaError, string>
			{
				{
					ScannerHelper.WiaError.GeneralError,
					"General Error: Προέκυψε ένα άγνωστο σφάλμα με το scanner."
				},
				{
					ScannerHelper.WiaError.PaperJam,
					"Paper Jam: Το χαρτί έχει κολλήσει στο scanner."
				},
				{
					ScannerHelper.WiaError.PaperEmpty,
					"Paper Empty: Ο χρήστης αιτήθηκε σκανάρισμα αλλά δεν υπάρχουν έγγραφα στο scanner."
				},
				{
					ScannerHelper.WiaError.PaperProblem,
					"Paper Problem: Προέκυψε ένα απροσδιόριστο πρόβλημα με την τροφοδοσία του scanner."
				},
				{
					ScannerHelper.WiaError.Offline,
					"Offline: Το scanner δεν είναι διαθέσιμο."
				},
				{
					ScannerHelper.WiaError.Busy,
					"Busy: Το scanner είναι απασχολημένο."
				},
				{
					ScannerHelper.WiaError.WarmingUp,
					"Warming Up: Το scanner προθερμαίνεται."
				},
				{
					ScannerHelper.WiaError.UserIntervention,
					"User Intervention: Προέκυψε ένα απροσδιόριστο σφάλμα στο scanner το οποίο απαιτεί παρέμβαση χρήστη. Ο χρήστης θα πρέπει να εξασφαλίσει ότι το scanner είναι ενεργοποιημένο και ότι τα καλώδιά του είναι σωστά συνδεδεμένα."
				},
				{
					ScannerHelper.WiaError.ItemDeleted,
					"Item Deleted: Το scanner έχει διαγραφεί. Δεν είναι πλέον δυνατή η πρόσβαση σε αυτό."
				},
				{
					ScannerHelper.WiaError.DeviceCommunication,
					"Device Communication: Προέκυψε ένα απροσδιόριστο σφάλμα κατά την προσπάθεια επικοινωνίας με το scanner."
				},
				{
					ScannerHelper.WiaError.InvalidCommand,
					"Invalid Command: Το scanner δεν υποστηρίζει αυτή την εντολή."
				},
				{
					ScannerHelper.WiaError.IncorrectHardwareSetting,
					"Incorrect Hardware Setting: Υπάρχει μία λανθασμένη ρύθμιση στο scanner."
				},
				{
					ScannerHelper.WiaError.DeviceLocked,
					"Device Locked: Η κεφαλή του scanner είναι κλειδωμένη."
				},
				{
					ScannerHelper.WiaError.ExceptionInDriver,
					"Exception In Driver: Ο οδηγός του scanner αντιμετώπισε κάποιο πρόβλημα."
				},
				{
					ScannerHelper.WiaError.InvalidDriverResponse,
					"Invalid Driver Response: Η απόκριση το οδηγού είναι άκυρη."
				},
				{
					ScannerHelper.WiaError.CoverOpen,
					"Cover Open: Το κάλυμα του scanner είναι ανοιχτό."
				},
				{
					ScannerHelper.WiaError.LampOff,
					"Lamp Off: Η λάμπα του scanner είναι κλειστή."
				},
				{
					ScannerHelper.WiaError.NoDeviceAvailable,
					"No WIA device of the selected type is available."
				}
			};
            Guids = new Dictionary<string, string>
			{
				{
					ScannerHelper.ScanImageFormat.wiaFormatBMP,
					".bmp"
				},
				{
					ScannerHelper.ScanImageFormat.wiaFormatGIF,
					".gif"
				},
				{
					ScannerHelper.ScanImageFormat.wiaFormatJPEG,
					".jpg"
				},
				{
					ScannerHelper.ScanImageFormat.wiaFormatPNG,
					".png"
				},
				{
					ScannerHelper.ScanImageFormat.wiaFormatTIFF,
					".tif"
				}
			};
            OperatingSystem oSVersion = Environment.OSVersion;
            this._useWIA20 = (oSVersion.Version.Major >= 6);
            if (!this._useWIA20)
            {
                try
                {
                    DeviceManager deviceManager = new DeviceManager();
                }
                catch (COMException)
                {
                    this.Cmd("RegSvr32 WIAAut.dll -s");
                }
            }
        }

        /// <summary>
        /// Builds the instance on the first call and hands the same instance back on every later
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Scanner helper singleton instance.
        /// </summary>
        /// <returns></returns>
        public static ScannerHelper Get()
        {
            if (ScannerHelper._instance == null)
            {
                ScannerHelper._instance = new ScannerHelper();
            }
            return ScannerHelper._instance;
        }

        /// <summary>
        /// Scans the collection linearly, comparing PropertyID, and returns the first match.
        /// Returns null when nothing matches; the value getters turn that null into default(T).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Obtains a property from <see cref="T:WIA.Properties" /> by a specific id.
        /// </summary>
        /// <param name="properties">The <see cref="T:WIA.Properties" /> to get the property from.</param>
        /// <param name="id">The id of the property.</param>
        /// <returns></returns>
        private WIA.Property GetPropertyById(WIA.Properties properties, int id)
        {
            foreach (WIA.Property property in properties)
            {
                if (property.PropertyID == id)
                {
                    return property;
                }
            }
            return null;
        }

        /// <summary>
        /// A missing property yields default(T): a missing int reads as 0 and a missing string as
        /// null. A present value whose boxed type differs from T fails at the unboxing cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Obtains a value from a specific <see cref="T:WIA.Properties" /> by its id.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="properties">The <see cref="T:WIA.Properties" /> to get the value from.</param>
        /// <param name="id">The id of the property.</param>
        /// <returns></returns>
        private T GetPropertyValueById<T>(WIA.Properties properties, int id)
        {
            WIA.Property propertyById = this.GetPropertyById(properties, id);
            if (propertyById != null)
            {
                return (T)((object)propertyById.Value);
            }
            return default(T);
        }

        /// <summary>
        /// Same lookup as the int overload, keyed by the private WIA_PROPERTY_ID enum converted to
        /// its int value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Obtains a value from a specific <see cref="T:WIA.Properties" /> by its id.
        /// </summary>
        /// <typeparam name="T">The type to return.</typeparam>
        /// <param name="properties">The <see cref="T:WIA.Properties" /> to get the value from.</param>
        /// <param name="id">The id of the property.</param>
        /// <returns></returns>
        private T GetPropertyValueById<T>(WIA.Properties properties, WIA_PROPERTY_ID id)
        {
            WIA.Property propertyById = this.GetPropertyById(properties, (int)id);
            if (propertyById != null)
            {
                return (T)((object)propertyById.Value);
            }
            return default(T);
        }

        /// <summary>
        /// Connects to the device and returns the connected Device. A COMException from Connect is
        /// rethrown with the GetWiaError message and the original as the inner exception. A null
        /// device raises a plain Exception that names the scanner.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Έλεγχος του WIA device για συνδεφιμενη συσκευή και σύνδεση της.
        /// </summary>
        /// <exception cref="T:System.Exception"></exception>
        private Device IsDeviceConnected(ScannerDevice d)
        {
            Device device;
            try
            {
                device = d.DeviceInfo.Connect();
            }
            catch (COMException comException1)
            {
                throw new COMException(this.GetWiaError(comException1), comException1);
            }
            if (device == null)
            {
                throw new Exception(string.Format("Δεν είναι δυνατή η σύνδεση στη συσκευή {0}!", d.Name));
            }
            return device;
        }

        /// <summary>
        /// Returns the scan item ready for Transfer. The starting resolution is the smallest of the
        /// requested dpi and the values read from properties 3090 and 3091, which are logged as the
        /// horizontal and vertical resolutions. For example, a 600x1200 device asked for 300 starts
        /// at 300, and one reporting 200 starts at 200. An absent property reads as 0, so the start
        /// becomes 0. Document-handling settings go to both the device and the item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Configure scanner settings.
        /// </summary>
        /// <param name="device"></param>
        /// <param name="isDuplex"></param>
        /// <param name="isBatch"></param>
        /// <param name="dataType"></param>
        /// <param name="dpi"></param>
        /// <returns></returns>
        private Item DevicePrepare(Device device, bool isDuplex, bool isBatch, ScannerHelper.DataType dataType, int dpi)
        {
            int propertyValueById = this.GetPropertyValueById<int>(device.Properties, 3090);
            int propertyValueById2 = this.GetPropertyValueById<int>(device.Properties, 3091);
            ZaldeMex.DesktopApp.Logging.Log("Device's Resolutions: Horizontal = " + propertyValueById.ToString() + " dpi, Vertical = " + propertyValueById2.ToString() + " dpi");
            int num = Math.Min(propertyValueById, dpi);
            num = Math.Min(propertyValueById2, num);
            // Duplex is honoured only when capability bit 4 is set; otherwise the request is
            // dropped without any message.
            if (!this.IsDuplexDevice(device))
            {
                isDuplex = false;
            }
            // Bit 1 of the capability property selects flatbed, otherwise feeder. A device with
            // both the flatbed and feeder bits set is treated as flatbed.
            ScannerHelper.WiaDocumentHandling x = (this.IsFlatbedDevice(device) ? ScannerHelper.WiaDocumentHandling.WIA_FLATBED : ScannerHelper.WiaDocumentHandling.WIA_FEEDER);
            // The duplex bit is OR-ed in only for flatbed: WIA_FLATBED|WIA_DUPLEX writes 5. A
            // feeder always gets 2.
            if (isDuplex && x == ScannerHelper.WiaDocumentHandling.WIA_FLATBED)
            {
                this.SetDevicePropertyValue(device.Properties, 3088, x | ScannerHelper.WiaDocumentHandling.WIA_DUPLEX);
            }
            else
            {
                this.SetDevicePropertyValue(device.Properties, 3088, x);
            }
            // Property 3096 gets 0 for flatbed batch, 2 for flatbed duplex and 1 in every other
            // case, including all feeder cases. When both batch and duplex are set on a flatbed,
            // batch wins.
            if (x == ScannerHelper.WiaDocumentHandling.WIA_FLATBED && isBatch)
            {
                this.SetDevicePropertyValue(device.Properties, 3096, 0);
            }
            else if (x == ScannerHelper.WiaDocumentHandling.WIA_FLATBED && isDuplex)
            {
                this.SetDevicePropertyValue(device.Properties, 3096, 2);
            }
            else
            {
                this.SetDevicePropertyValue(device.Properties, 3096, 1);
            }
            Item result;
            // WIA automation collections are 1-based, so index 1 is tried first; if that access
            // throws, index 0 is used.
            try
            {
                result = device.Items[1];
            }
            catch
            {
                result = device.Items[0];
            }
            // The same choice for 3096 is written again, this time onto the selected item's own
            // properties.
            if (x == ScannerHelper.WiaDocumentHandling.WIA_FLATBED && isBatch)
            {
                this.SetDevicePropertyValue(result.Properties, 3096, 0);
            }
            else if (x == ScannerHelper.WiaDocumentHandling.WIA_FLATBED && isDuplex)
            {
                this.SetDevicePropertyValue(result.Properties, 3096, 2);
            }
            else
            {
                this.SetDevicePropertyValue(result.Properties, 3096, 1);
            }
            // The DataType value is written unchanged to 4103, and 24, 8 or 1 goes to 4104 for
            // Color, Grayscale or Threshold. If any of these writes throws, the catch writes 1, 2
            // or 4 to property 6146 instead. A write to 4103 that succeeded before a 4104 failure
            // is left in place.
            try
            {
                this.SetDevicePropertyValue(result.Properties, 4103, dataType);
                if (dataType == ScannerHelper.DataType.Color)
                {
                    this.SetDevicePropertyValue(result.Properties, 4104, 24);
                }
                else if (dataType == ScannerHelper.DataType.Grayscale)
                {
                    this.SetDevicePropertyValue(result.Properties, 4104, 8);
                }
                else if (dataType == ScannerHelper.DataType.Threshold)
                {
                    this.SetDevicePropertyValue(result.Properties, 4104, 1);
                }
                ZaldeMex.DesktopApp.Logging.Log("Color depth set to session (not XP)");
            }
            catch
            {
                if (dataType == ScannerHelper.DataType.Color)
                {
                    this.SetDevicePropertyValue(result.Properties, 6146, 1);
                }
                else if (dataType == ScannerHelper.DataType.Grayscale)
                {
                    this.SetDevicePropertyValue(result.Properties, 6146, 2);
                }
                else if (dataType == ScannerHelper.DataType.Threshold)
                {
                    this.SetDevicePropertyValue(result.Properties, 6146, 4);
                }
                ZaldeMex.DesktopApp.Logging.Log("Color depth set to session (like XP)");
            }
            // Writes the resolution to both 6147 and 6148. On failure it adds 100 and retries, up
            // to 1200; e.g. 250 fails and 350 succeeds, giving 350. If every attempt fails, the
            // value ends above 1200 (300 climbs to 1300) and LastUsedDpi stores that. A start
            // above 1200 skips the loop entirely.
            bool flag = false;
            while (!flag && num <= 1200)
            {
                try
                {
                    this.SetDevicePropertyValue(result.Properties, 6147, num);
                    this.SetDevicePropertyValue(result.Properties, 6148, num);
                    flag = true;
                    ZaldeMex.DesktopApp.Logging.Log("Resolution successfully set to " + num.ToString() + " dpi");
                }
                catch
                {
                    ZaldeMex.DesktopApp.Logging.Log("Resolution failed to be set to " + num.ToString() + " dpi");
                    num += 100;
                }
            }
            this.LastUsedDpi = num;
            // Property 3107 is set to 1 on every call, which the log reports as auto deskew.
            this.SetDevicePropertyValue(result.Properties, 3107, 1);
            ZaldeMex.DesktopApp.Logging.Log("Auto deskew set to session");
            return result;
        }

        /// <summary>
        /// Reads the per-scanner value from Consts.IsBatchScanner and converts it with
        /// Convert.ToBoolean. Any exception, including a value that cannot be converted, yields
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsBatch(string scanner)
        {
            bool result;
            try
            {
                result = Convert.ToBoolean(Consts.IsBatchScanner(scanner));
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Method for simple scanning with almost default device settings.
        /// </summary>
        /// <param name="savefolder"></param>
        /// <exception cref="T:System.Exception">Throws an exception in case of any error.</exception>
        public void ScanFujitsu(ScannerWorker worker, ScannerHelper.ScannerDevice scanner, string savefolder, AxFiScnLib.AxFiScn fjScan, int wndHandle)
        {
            // A null scanner is rejected before the AxFiScn control is touched. The DeviceInfo is
            // read only by the status check just below.
            if (scanner == null)
            {
                throw new Exception("Δεν βρέθηκε scanner!");
            }
            if ((this.GetPropertyValueById<ScannerHelper.WiaConnectStatus>(scanner.DeviceInfo.Properties, WIA_PROPERTY_ID.WIA_DPA_CONNECT_STATUS) & ScannerHelper.WiaConnectStatus.NotConnected) != 0)
            {
                throw new Exception(string.Format("Η συσκευή {0} δεν είναι συνδεδεμένη!", scanner.Name));
            }
            // Ensures a trailing separator, so plain string concatenation below yields a file
            // inside the folder rather than a name merged with it.
            if (!savefolder.EndsWith("\\"))
            {
                savefolder += "\\";
            }
            DirectoryInfo directoryInfo = new DirectoryInfo(savefolder);
            string name = directoryInfo.Name;
            this.LastUsedSaveFolder = name;
            // The control receives fixed numeric and flag settings. The file name is the folder
            // path, the folder name, "_", the current tick count and a "_#####" suffix, joined in
            // that order.
            fjScan.ScanTo = 0;
            fjScan.CompressionType = 5;
            fjScan.FileName = string.Concat(new object[]
			{
				savefolder,
				this.LastUsedSaveFolder,
				"_",
				DateTime.Now.Ticks,
				"_#####"
			});
            fjScan.ShowSourceUI = false;
            fjScan.PaperSize = 99;
            fjScan.LongPage = true;
            fjScan.CustomPaperLength = 600f;
            fjScan.CustomPaperWidth = 600f;
            fjScan.PixelType = 2;
            fjScan.FileType = 3;
            fjScan.BackgroundColor = 0;
            fjScan.AutoBoarderDetection = true;
            fjScan.EdgeRepair = true;
            fjScan.CropMarginSize = -1f;
            fjScan.CropPriority = 1;
            fjScan.BlankPageSkip = 8;
            fjScan.BlankPageSkipMode = 0;
            fjScan.BlankPageNotice = 0;
            fjScan.Rotation = 4;
            fjScan.AutoBright = true;
            // OpenScanner2 and StartScan report failure as -1. The message shows ErrorCode as
            // eight uppercase hex digits, e.g. 39 becomes 0x00000027.
            if (fjScan.OpenScanner2(wndHandle) == -1)
            {
                throw new Exception("Error during open scanner process. Code: 0x" + Convert.ToString(fjScan.ErrorCode, 16).PadLeft(8, '0').ToUpper());
            }
            try
            {
                // A StartScan that returns -1 with ErrorCode 39 is not treated as an error.
                if (fjScan.StartScan(wndHandle) == -1 && fjScan.ErrorCode != 39)
                {
                    throw new Exception("Error during scan process. Code: 0x" + Convert.ToString(fjScan.ErrorCode, 16).PadLeft(8, '0').ToUpper());
                }
            }
            finally
            {
                // Runs after success and failure alike: the scanner is closed and, when
                // pre-processing is enabled, its worker is started.
                fjScan.CloseScanner(wndHandle);
                if (AppHelper.Application.PreProcessEnabled)
                {
                    AppHelper.Application.DigitalAccountingManager.StartPreProcessFilesWorker(false);
                }
            }
        }

        /// <summary>
        /// Method for scanning with common dialog settings.
        /// </summary>
        /// <exception cref="T:System.Runtime.InteropServices.COMException"></exception>
        /// <param name="savefolder"></param>
        public void Scan(ScannerWorker worker, ScannerHelper.ScannerDevice scanner, string savefolder, bool? sendForReview = null, int dpi = 300, bool isDuplex = false, bool isBatch = false, bool showprogress = false, ScannerHelper.DataType dataType = ScannerHelper.DataType.Color)
        {
            // The caller's isBatch is replaced by the per-scanner setting. The null test avoids
            // reading Name from a missing scanner; a null scanner is then rejected just below.
            isBatch = scanner != null && this.IsBatch(scanner.Name);
            if (scanner == null)
            {
                throw new Exception("Δεν βρέθηκε scanner!");
            }
            if ((this.GetPropertyValueById<ScannerHelper.WiaConnectStatus>(scanner.DeviceInfo.Properties, WIA_PROPERTY_ID.WIA_DPA_CONNECT_STATUS) & ScannerHelper.WiaConnectStatus.NotConnected) != 0)
            {
                throw new Exception(string.Format("Η συσκευή {0} δεν είναι συνδεδεμένη!", scanner.Name));
            }
            // Ensures a trailing separator so savefolder can be prefixed directly to file names in
            // SaveScannedImages.
            if (!savefolder.EndsWith("\\"))
            {
                savefolder += "\\";
            }
            string name = new DirectoryInfo(savefolder).Name;
            this.LastUsedSaveFolder = name;
            // flag keeps the loop going for another pass. flag2 records that a pass has already
            // transferred and saved successfully, and the catch uses it to decide whether an error
            // is swallowed.
            bool flag = true;
            bool flag2 = false;
            Device device = null;
            while (flag)
            {
                // Every pass reconnects and runs DevicePrepare again, so each flatbed page is
                // configured anew.
                device = this.IsDeviceConnected(scanner);
                ScannerHelper.WiaDocumentHandling x = (this.IsFlatbedDevice(device) ? ScannerHelper.WiaDocumentHandling.WIA_FLATBED : ScannerHelper.WiaDocumentHandling.WIA_FEEDER);
                Item item = this.DevicePrepare(device, isDuplex, isBatch, dataType, dpi);
                try
                {
                    ImageFile image = null;
                    // With showprogress, the WIA transfer dialog does the transfer on the calling
                    // thread, always in TIFF and with no timeout.
                    if (showprogress)
                    {
                        image = (ImageFile)new CommonDialog().ShowTransfer(item, "{B96B3CB1-0728-11D3-9D7B-0000F81EF32E}", false);
                    }
                    else
                    {
                        Exception ex = null;
                        // Without the dialog, the transfer runs on a task so the wait can be
                        // bounded. It requests TIFF under WIA 2.0 and BMP otherwise. Any exception
                        // is stored in ex and rethrown after the wait, so the catch below can map
                        // COM errors.
                        Task task = Task.Factory.StartNew(() =>
                        {
                            try
                            {
                                image = (_useWIA20 ?
                                    (ImageFile)item.Transfer("{B96B3CB1-0728-11D3-9D7B-0000F81EF32E}") :
                                    (ImageFile)item.Transfer("{B96B3CAB-0728-11D3-9D7B-0000F81EF32E}"));
                            }
                            catch (Exception e)
                            {
                                ex = e;
                            }
                        });
                        // Batch scanners get twenty times the configured timeout; e.g. a
                        // ScanTimeout of 60000 allows 1,200,000. Task.Wait reads the value as
                        // milliseconds.
                        int timeout = isBatch ? Consts.ScanTimeout * 20 : Consts.ScanTimeout;
                        if (!task.Wait(timeout))
                        {
                            throw new Exception("Scan Timed Out");
                        }
                        if (ex != null)
                        {
                            throw ex;
                        }
                    }
                    // Progress goes to the worker only for batch scans; otherwise null is passed.
                    // A null image ends the loop after this pass.
                    if (image != null)
                    {
                        this.SaveScannedImages(isBatch ? worker : null, image, savefolder, isDuplex, sendForReview);
                    }
                    else
                    {
                        flag = false;
                    }
                    flag2 = true;
                }
                catch (Exception ex)
                {
                    // Any failure stops the loop. A COMException equal to WiaError.PaperEmpty
                    // after at least one successful pass ends the scan quietly. Other COM errors,
                    // or any COM error on the first pass, are rethrown with the GetWiaError
                    // message. Non-COM errors are rethrown only if nothing has been saved yet.
                    flag = false;
                    if (ex is COMException)
                    {
                        COMException ex2 = ex as COMException;
                        if (ex2.ErrorCode != -2145320957 || !flag2)
                        {
                            throw new COMException(this.GetWiaError(ex2), ex2);
                        }
                        break;
                    }
                    else
                    {
                        if (!flag2)
                        {
                            throw ex;
                        }
                    }
                }
                finally
                {
                    // After a successful pass, a feeder always stops, while a flatbed goes round
                    // again only when bit 1 of property 3087 is set. When enabled, the
                    // pre-processing worker starts after every pass, failed or not.
                    if (flag)
                    {
                        flag = false;
                        if (x == ScannerHelper.WiaDocumentHandling.WIA_FLATBED)
                        {
                            this.GetPropertyValueById<int>(device.Properties, 3087);
                            flag = ((this.GetPropertyValueById<int>(device.Properties, 3087) & 1) != 0);
                        }
                    }
                    item = null;
                    device = null;
                    if (AppHelper.Application.PreProcessEnabled)
                    {
                        AppHelper.Application.DigitalAccountingManager.StartPreProcessFilesWorker(false);
                    }
                }
            }
        }

        /// <summary>
        /// Capability bits come from property 3086. A missing property reads as 0, so the device
        /// then counts as neither flatbed, feeder nor duplex.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Ελέγχει αν η συσκευή διαθέτει επίπεδη επιφάνεια σάρωσης.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private bool IsFlatbedDevice(Device device)
        {
            return (this.GetPropertyValueById<int>(device.Properties, 3086) & 1) != 0;
        }

        /// <summary>
        /// Tests bit 2 of property 3086.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Ελέγχει αν η συσκευή διαθέτει τροφοδότη.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private bool IsFeederDevice(Device device)
        {
            return (this.GetPropertyValueById<int>(device.Properties, 3086) & 2) != 0;
        }

        /// <summary>
        /// Tests bit 4 of property 3086; when it is clear, DevicePrepare turns off a requested
        /// duplex scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Ελέγχει αν η συσκευή υποστηρίζει σάρωση διπλής όψης.
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        private bool IsDuplexDevice(Device device)
        {
            return (this.GetPropertyValueById<int>(device.Properties, 3086) & 4) != 0;
        }


        /// <summary>
        /// Walks every device from a new DeviceManager and keeps only scanner-type ones, in
        /// enumeration order. UseFujitsuSDK is true when the uppercased manufacturer equals the
        /// fixed string in the code and the uppercased name starts with "FI-".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Obtains all scanner devices connected to the system.
        /// </summary>
        /// <returns>A <see cref="T:System.Collections.Generic.List`1">List</see> of <see cref="T:WIA.ScannerHelper.ScannerDevice">ScannerDevices</see>.</returns>
        public List<ScannerHelper.ScannerDevice> GetScanners()
        {
            DeviceManager deviceManager = new DeviceManager();
            List<ScannerHelper.ScannerDevice> list = new List<ScannerHelper.ScannerDevice>();
            foreach (WIA.DeviceInfo deviceInfo in deviceManager.DeviceInfos)
            {
                if (deviceInfo.Type == WiaDeviceType.ScannerDeviceType)
                {
                    string propertyValueById = this.GetPropertyValueById<string>(deviceInfo.Properties, WIA_PROPERTY_ID.WIA_DIP_DEV_MFG);
                    string propertyValueById2 = this.GetPropertyValueById<string>(deviceInfo.Properties, WIA_PROPERTY_ID.WIA_DIP_DEV_NAME);
                    list.Add(new ScannerHelper.ScannerDevice(deviceInfo.DeviceID, propertyValueById2, deviceInfo, propertyValueById.ToUpper().Equals("FUJITSU") && propertyValueById2.ToUpper().StartsWith("FI-")));
                }
            }
            return list;
        }

        /// <summary>
        /// Builds a device the same way as GetScanners, but only for the first scanner-type device
        /// whose DeviceID equals id exactly (ordinal, case-sensitive). Returns null when none
        /// matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Obtains a specific scanner by its Device id.
        /// </summary>
        /// <param name="id">The id of the scanner to obtain.</param>
        /// <returns>A <see cref="T:WIA.ScannerHelper.ScannerDevice" /> object representing the specific scanner.</returns>
        public ScannerHelper.ScannerDevice GetScanner(string id)
        {
            ScannerHelper.ScannerDevice result = null;
            DeviceManager deviceManager = new DeviceManager();
            foreach (WIA.DeviceInfo deviceInfo in deviceManager.DeviceInfos)
            {
                if (deviceInfo.DeviceID.Equals(id) && deviceInfo.Type == WiaDeviceType.ScannerDeviceType)
                {
                    string propertyValueById = this.GetPropertyValueById<string>(deviceInfo.Properties, WIA_PROPERTY_ID.WIA_DIP_DEV_MFG);
                    string propertyValueById2 = this.GetPropertyValueById<string>(deviceInfo.Properties, WIA_PROPERTY_ID.WIA_DIP_DEV_NAME);
                    return new ScannerHelper.ScannerDevice(deviceInfo.DeviceID, propertyValueById2, deviceInfo, propertyValueById.ToUpper().Equals("FUJITSU") && propertyValueById2.ToUpper().StartsWith("FI-"));
                }
            }
            return result;
        }

        /// <summary>
        /// Casts the COM error code to WiaError. If the enum has no member for the code, ToString
        /// gives digits; e.g. -1 gives "-1", which int.TryParse accepts, so a generic connection
        /// message is returned. A named code gets its dictionary message, or the bare enum name
        /// when the dictionary has no entry for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private string GetWiaError(COMException ex)
        {
            ScannerHelper.WiaError wiaError = (ScannerHelper.WiaError)ex.ErrorCode;
            int num = 0;
            string result;
            if (!int.TryParse(wiaError.ToString(), out num))
            {
                if (!this.dictionary.TryGetValue(wiaError, out result))
                {
                    result = wiaError.ToString();
                }
            }
            else
            {
                result = "Προέκυψε ένα πρόβλημα με τη σύνδεση στο scanner!";
            }
            return result;
        }

        /// <summary>
        /// Decodes the transferred image and writes each page, or each pair of pages when isDuplex
        /// is set, as a JPEG at quality 100 in saveFolder. Each saved file gets the review marker
        /// when sendForReview has a value, and AppHelper.Application.ScannedDocuments goes up by
        /// one per file. A null worker means no progress is reported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveScannedImages(ScannerWorker worker, ImageFile image, string saveFolder, bool isDuplex, bool? sendForReview = null)
        {
            ImageCodecInfo imageCodec_JPEG = this.GetImageCodec_JPEG(ImageFormat.Jpeg);
            if (imageCodec_JPEG == null)
            {
                throw new Exception("Δεν βρέθηκε jpeg encoder!");
            }
            System.Drawing.Imaging.Encoder quality_ENCODER = System.Drawing.Imaging.Encoder.Quality;
            EncoderParameters encoderParams = new EncoderParameters(1);
            EncoderParameter encoderParameter = new EncoderParameter(quality_ENCODER, 100L);
            encoderParams.Param[0] = encoderParameter;
            // The transferred bytes are decoded once. A multi-page TIFF yields one frame per page,
            // and a BMP yields one frame.
            using (Bitmap bitmap = (Bitmap)Image.FromStream(new MemoryStream((byte[])image.FileData.BinaryData)))
            {
                int frameCount = bitmap.GetFrameCount(FrameDimension.Page);
                int num = 0;
                string name = new DirectoryInfo(saveFolder).Name;
                // Pairs consecutive frames, front at i and back at i+1, stacked into one image
                // twice the height of a single frame on a white background.
                if (isDuplex)
                {
                    for (int i = 0; i < frameCount; i += 2)
                    {
                        if (worker != null)
                        {
                            worker.ReportProgress((num = num + 1) * 100 / frameCount);
                        }
                        // GDI+ cannot draw onto indexed pixel formats, so indexed scans are copied
                        // into a 24-bit RGB canvas; other formats are kept as they are.
                        using (Bitmap duplexBitmap = new Bitmap(bitmap.Width, bitmap.Height * 2, (bitmap.PixelFormat & PixelFormat.Indexed) != 0 ? PixelFormat.Format24bppRgb : bitmap.PixelFormat))
                        {
                            duplexBitmap.SetResolution(bitmap.HorizontalResolution, bitmap.VerticalResolution);
                            using (Graphics graphics = Graphics.FromImage(duplexBitmap))
                            {
                                graphics.Clear(System.Drawing.Color.White);
                                bitmap.SelectActiveFrame(FrameDimension.Page, i);
                                graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height));
                                bitmap.SelectActiveFrame(FrameDimension.Page, i + 1);
                                graphics.DrawImage(bitmap, new System.Drawing.Rectangle(0, bitmap.Height, bitmap.Width, bitmap.Height));
                            }
                            // Duplex files are named from the tick count and extension only,
                            // without the folder-name prefix the single-page branch adds.
                            string text = saveFolder + DateTime.Now.Ticks.ToString() + this.Guids.FirstOrDefault(x => x.Key.Equals(ScannerHelper.ScanImageFormat.wiaFormatJPEG)).Value;
                            duplexBitmap.Save(text, imageCodec_JPEG, encoderParams);
                            this.SetSendForReviewExif(text, sendForReview);
                            AppHelper.Application.ScannedDocuments++;
                        }
                    }
                    return;
                }
                // Progress is the count of saved frames over frameCount; e.g. 4 frames report 25,
                // 50, 75 and 100.
                for (int j = 0; j < frameCount; j++)
                {
                    if (worker != null)
                    {
                        worker.ReportProgress((num = num + 1) * 100 / frameCount);
                    }
                    string text2 = string.Concat(new object[]
					{
						saveFolder,
						name,
						"_",
						DateTime.Now.Ticks,
						this.Guids.FirstOrDefault(x => x.Key.Equals(ScannerHelper.ScanImageFormat.wiaFormatJPEG)).Value
					});
                    bitmap.SelectActiveFrame(FrameDimension.Page, j);
                    bitmap.Save(text2, imageCodec_JPEG, encoderParams);
                    this.SetSendForReviewExif(text2, sendForReview);
                    AppHelper.Application.ScannedDocuments++;
                }
            }
        }

        /// <summary>
        /// Leaves the file untouched when sendForReview is null. Otherwise it writes
        /// "sendForReview:true" or "sendForReview:false" into the image through AddComment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSendForReviewExif(string filename, bool? sendForReview)
        {
            if (sendForReview != null)
            {
                this.AddComment(File.ReadAllBytes(filename), sendForReview.Value ? "sendForReview:true" : "sendForReview:false", filename);
            }
        }

        /// <summary>
        /// Stores str as UTF-8 bytes plus one terminating zero byte, with type 2 (ASCII for GDI+
        /// property items); e.g. "sendForReview:true" has 18 bytes and gets Len 19.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateComment(ref System.Drawing.Imaging.PropertyItem item, int id, string str)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            int num = bytes.Length + 1;
            byte[] array = new byte[num];
            for (int i = 0; i < num - 1; i++)
            {
                array[i] = bytes[i];
            }
            array[num - 1] = 0;
            item.Id = id;
            item.Type = 2;
            item.Value = array;
            item.Len = num;
        }

        /// <summary>
        /// Works from bytes already read into memory, so the file is not held open by
        /// Image.FromStream while Save writes back to the same path. The first existing property
        /// item is reused as the carrier, so the image must already hold at least one property; it
        /// is given id 270 and the new text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddComment(byte[] data, string str, string filename)
        {
            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                using (Bitmap bitmap2 = Image.FromStream(memoryStream) as Bitmap)
                {
                    PropertyItem item = bitmap2.PropertyItems[0];
                    this.UpdateComment(ref item, 270, str);
                    bitmap2.SetPropertyItem(item);
                    bitmap2.Save(filename);
                }
            }
        }

        /// <summary>
        /// Returns the first installed decoder whose FormatID equals the format's Guid, or null;
        /// SaveScannedImages throws when it gets null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ImageCodecInfo GetImageCodec_JPEG(System.Drawing.Imaging.ImageFormat format)
        {
            ImageCodecInfo[] imageDecoders = ImageCodecInfo.GetImageDecoders();
            for (int i = 0; i < imageDecoders.Length; i++)
            {
                if (imageDecoders[i].FormatID == format.Guid)
                {
                    return imageDecoders[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Runs args through "cmd.exe /C" hidden, in the executable's folder, capturing stdout and
        /// stderr asynchronously. Returns stdout followed by stderr.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string Cmd(string args)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("cmd.exe", "/C " + args)
            {
                WorkingDirectory = AppHelper.Application.ExecutableFolder + "\\",
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };
            StringBuilder output = new StringBuilder();
            StringBuilder error = new StringBuilder();
            using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
            {
                using (AutoResetEvent errorWaitHandle = new AutoResetEvent(false))
                {
                    Process process = new Process
                    {
                        StartInfo = startInfo
                    };
                    // A null Data marks the end of the stream and sets the wait handle; non-null
                    // lines are appended.
                    process.OutputDataReceived += delegate(object sender, DataReceivedEventArgs e)
                    {
                        if (e.Data != null)
                        {
                            output.AppendLine(e.Data);
                            return;
                        }
                        outputWaitHandle.Set();
                    };
                    process.ErrorDataReceived += delegate(object sender, DataReceivedEventArgs e)
                    {
                        if (e.Data != null)
                        {
                            error.AppendLine(e.Data);
                            return;
                        }
                        errorWaitHandle.Set();
                    };
                    process.Start();
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    // 1,800,000 ms is 30 minutes. The output wait happens only if the process
                    // exits within that time, and the error wait only after the output stream has
                    // ended. Whatever was captured by then is returned.
                    int value = 1800000;
                    if (process.WaitForExit(value) && outputWaitHandle.WaitOne(value))
                    {
                        errorWaitHandle.WaitOne(value);
                    }
                }
            }
            return output.ToString() + error.ToString();
        }

        /// <summary>
        /// Scanner supported DataTypes
        /// </summary>
        public enum DataType
        {
            /// <summary>
            /// DevicePrepare writes these values to property 4103 unchanged.
            /// </summary>
            Threshold = 0,
            Grayscale = 2,
            Color = 3
        }

        /// <summary>
        /// Combined by DevicePrepare into property 3088; e.g. flatbed with duplex is 5.
        /// </summary>
        [Flags]
        enum WiaDocumentHandling
        {
            WIA_FLATBED = 0x1,
            WIA_FEEDER = 0x2,
            WIA_DUPLEX = 0x4
        }

        /// <summary>
        /// Property ids for the enum overload of GetPropertyValueById.
        /// </summary>
        private enum WIA_PROPERTY_ID
        {
            WIA_DIP_DEV_MFG = 3,
            WIA_DIP_DEV_NAME = 7,
            WIA_DPA_CONNECT_STATUS = 1027
        }

        enum WiaConnectStatus
        {
            NotConnected = 0x0
        }
    }
}
