/*
 * Offline is 0 and Online is 1. Connected and Disconnected are aliases that share those same
 * values.
 */
using Fenvovia.Libs.Base;

namespace Fenvovia.Libs.Base.Hub
{
    public enum poHubConnectionStatus
    {
        Offline,
        Online,
        Connected = Online,
        Disconnected = Offline
    }
}
