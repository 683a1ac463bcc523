// Stand-in for AxFiScnLib (AxInterop.FiScnLib, the Windows Forms wrapper of the Fujitsu fi-series scanner ActiveX "FiScn"):
// the control, the scan settings, OpenScanner2/StartScan/CloseScanner, ErrorCode and the ScanToFile event that part 002
// calls. The ActiveX and its scanner driver exist only on Windows, so no scanner is attached here: opening the scanner or
// starting a scan returns -1 with ErrorCode set, as the control does when it finds no scanner, and no file is scanned.
// The control derives from Control rather than AxHost: Mono's AxHost throws NotSupportedException when it creates its
// window outside Windows, and the form that hosts the control must open.
using System.ComponentModel;
using System.Windows.Forms;

namespace AxFiScnLib
{
    public delegate void _DFiScnEvents_ScanToFileEventHandler(object sender, _DFiScnEvents_ScanToFileEvent e);

    public class _DFiScnEvents_ScanToFileEvent
    {
        public string fileName;

        public _DFiScnEvents_ScanToFileEvent(string fileName)
        {
            this.fileName = fileName;
        }
    }

    public class AxFiScn : Control, ISupportInitialize
    {
        /// <summary>ErrorCode when no scanner is attached.</summary>
        private const int ScannerNotFound = 1;

        public event _DFiScnEvents_ScanToFileEventHandler ScanToFile;

        public AxHost.State OcxState { get; set; }

        public int ErrorCode { get; private set; }

        public int ScanTo { get; set; }
        public string FileName { get; set; }
        public int FileType { get; set; }
        public int CompressionType { get; set; }
        public bool ShowSourceUI { get; set; }
        public int PixelType { get; set; }
        public int PaperSize { get; set; }
        public float CustomPaperWidth { get; set; }
        public float CustomPaperLength { get; set; }
        public bool LongPage { get; set; }
        public int Rotation { get; set; }
        public bool AutoBright { get; set; }
        public int BackgroundColor { get; set; }
        public int BlankPageSkip { get; set; }
        public int BlankPageSkipMode { get; set; }
        public int BlankPageNotice { get; set; }
        public float CropMarginSize { get; set; }
        public int CropPriority { get; set; }
        public bool EdgeRepair { get; set; }
        public bool AutoBoarderDetection { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Opens the scanner for the window <paramref name="hwnd"/>: there is none, so -1.</summary>
        public int OpenScanner2(int hwnd)
        {
            ErrorCode = ScannerNotFound;
            return -1;
        }

        /// <summary>Scans into FileName: no scanner is open, so -1.</summary>
        public int StartScan(int hwnd)
        {
            ErrorCode = ScannerNotFound;
            return -1;
        }

        public int CloseScanner(int hwnd)
        {
            return 0;
        }
    }
}
