using DigitalInterop;
using Calnenia.API.Digital.Models;
using System.Collections.Generic;

namespace Calnenia.API.Digital
{
    /// <summary>
    /// An easy to use List extension class for having a list of scanners.
    /// </summary>
    public sealed class Scanners : List<Scanner>
    {
        /// <summary>
        /// Gets a list of Scanner objects.
        /// </summary>
        public Scanners()
        {
            foreach (ScannerDeviceItem device in NativeDigitalEngine.ListScanners())
            {
                Add(new Scanner(device));
            }
        }
    }
}
