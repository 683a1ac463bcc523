/*
 * A connector contract that holds device identity as read-write properties: ID, name, an int login
 * mode and an optional device type. It also declares server calls for validation, listing
 * applications from arguments, getting the mode and reading a script payload as bytes.
 */
using System.Collections.Generic;

namespace Fenvovia.Libs.Base.Hybrid
{
    public interface IpoHybridConnector
    {
        // PROPERTIES

        string DeviceID { get; set; }

        string DeviceName { get; set; }

        int LoginMode { get; set; }

        poHybridDeviceType? DeviceType { get; set; }

        // SERVER METHODS

        poHybridValidateResult Validate();

        List<poHybridApplicationInfo> GetApplications(poHybridApplicationArgs args);

        poHybridMode GetMode();

        byte[] ServerScriptObject { get; }
    }
}
