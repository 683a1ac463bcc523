/*
 * Makes the base XML definitions factory available in the plugin network namespace, with no added
 * members.
 */
using Fenvovia.Libs.Base.Interfaces;

namespace Fenvovia.Libs.Base.Plugins.Network
{
    class NetXmlDefinitionsFactory : Fenvovia.Libs.Base.Devices.XmlDefinitionsFactory { }
}
