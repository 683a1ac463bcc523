// Stand-in for WIA (Windows Image Acquisition, the COM library behind Interop.WIA): the device manager, devices, items,
// properties and image transfer that part 002's ScannerHelper calls. WIA and scanner drivers exist only on Windows, so the
// device manager lists no devices here, and connecting to a device or transferring from an item fails the way WIA fails
// when no device is available (WIA_S_NO_DEVICE_AVAILABLE).
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WIA
{
    public enum WiaDeviceType
    {
        UnspecifiedDeviceType = 0,
        ScannerDeviceType = 1,
        CameraDeviceType = 2,
        VideoDeviceType = 3
    }

    internal static class WiaErrors
    {
        /// <summary>WIA_S_NO_DEVICE_AVAILABLE: no WIA device of the selected type is available.</summary>
        internal const int NoDeviceAvailable = unchecked((int)0x80210015);

        internal static COMException NoDevice()
        {
            return new COMException("No WIA device of the selected type is available.", NoDeviceAvailable);
        }
    }

    public class DeviceManager
    {
        private readonly DeviceInfos deviceInfos = new DeviceInfos();

        /// <summary>The devices attached to this machine: none, WIA drivers exist only on Windows.</summary>
        public DeviceInfos DeviceInfos
        {
            get { return deviceInfos; }
        }
    }

    public class DeviceInfos : IEnumerable
    {
        private readonly List<DeviceInfo> items = new List<DeviceInfo>();

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class DeviceInfo
    {
        private readonly Properties properties = new Properties();

        public string DeviceID { get; internal set; }

        public WiaDeviceType Type { get; internal set; }

        public Properties Properties
        {
            get { return properties; }
        }

        public Device Connect()
        {
            throw WiaErrors.NoDevice();
        }
    }

    public class Device
    {
        private readonly Properties properties = new Properties();
        private readonly Items items = new Items();

        public Properties Properties
        {
            get { return properties; }
        }

        public Items Items
        {
            get { return items; }
        }
    }

    /// <summary>A device's items; like every WIA collection the index starts at 1.</summary>
    public class Items
    {
        private readonly List<Item> items = new List<Item>();

        public Item this[int index]
        {
            get
            {
                if (index < 1 || index > items.Count)
                {
                    throw new COMException("Index out of range.", unchecked((int)0x8002000B));
                }
                return items[index - 1];
            }
        }
    }

    public class Item
    {
        private readonly Properties properties = new Properties();

        public Properties Properties
        {
            get { return properties; }
        }

        public object Transfer(string FormatID = "{00000000-0000-0000-0000-000000000000}")
        {
            throw WiaErrors.NoDevice();
        }
    }

    public class Properties : IEnumerable
    {
        private readonly List<Property> items = new List<Property>();

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class Property
    {
        public int PropertyID { get; internal set; }

        public object Value { get; set; }
    }

    public class Vector
    {
        public object BinaryData { get; internal set; }
    }

    public class ImageFile
    {
        public Vector FileData { get; internal set; }
    }

    public class CommonDialog
    {
        public object ShowTransfer(Item Item, string FormatID = "{00000000-0000-0000-0000-000000000000}", bool CancelError = false)
        {
            return Item.Transfer(FormatID);
        }
    }
}
