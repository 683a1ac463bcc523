/*
 * Makes the base XML definitions factory available in the plugin devices namespace, with no added
 * members.
 */
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Plugins.Devices
{
    class DeviceXmlDefinitionsFactory : Fenvovia.Libs.Base.Devices.XmlDefinitionsFactory { }
}
