/*
 * Computes IPv4/IPv6 subnet arithmetic and finds the local IPv4 address and its mask. Broadcast
 * and network addresses come from bytewise masking, and the same-subnet test compares two network
 * addresses. GetLocalIPAddress resolves the machine's host name. Its result can be passed to
 * GetSubnetMask, which searches the network adapters for that exact address.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace Fenvovia.Libs.Base.Communications
{
    public static class poIPAddressExtensions
    {
        [MethodImpl(MethodImplOptions.NoInlining)] public static IPAddress GetBroadcastAddress(this IPAddress address, IPAddress subnetMask)
        {
            byte[] ipAdressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            // An IPv4 address has 4 bytes and an IPv6 address 16, so mixing families with the mask
            // fails here rather than indexing past the shorter array.
            if (ipAdressBytes.Length != subnetMaskBytes.Length)
                throw new System.ArgumentException("Lengths of IP address and subnet mask do not match.");

            byte[] broadcastAddress = new byte[ipAdressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++)
                broadcastAddress[i] = (byte)(ipAdressBytes[i] | (subnetMaskBytes[i] ^ 255));
            
            return new IPAddress(broadcastAddress);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] public static IPAddress GetNetworkAddress(this IPAddress address, IPAddress subnetMask)
        {
            byte[] ipAdressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = subnetMask.GetAddressBytes();

            if (ipAdressBytes.Length != subnetMaskBytes.Length)
                throw new System.ArgumentException("Lengths of IP address and subnet mask do not match.");

            byte[] broadcastAddress = new byte[ipAdressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++)
                broadcastAddress[i] = (byte)(ipAdressBytes[i] & (subnetMaskBytes[i]));

            return new IPAddress(broadcastAddress);
        }

        /// <summary>
        /// Returns true if the IP addresses are in the same subnet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] public static bool IsInSameSubnet(this IPAddress address2, IPAddress address, IPAddress subnetMask)
        {
            // Both sides use the same mask, so a family mismatch in either address throws the
            // ArgumentException from GetNetworkAddress.
            IPAddress network1 = address.GetNetworkAddress(subnetMask);
            IPAddress network2 = address2.GetNetworkAddress(subnetMask);

            return network1.Equals(network2);
        }

        // Return - Identified local IPv4 IPAddress.
        [MethodImpl(MethodImplOptions.NoInlining)] public static IPAddress GetLocalIPAddress()
        {
            var host = Dns.GetHostEntry(Dns.GetHostName());
            // Returns the first IPv4 entry in the order the resolver lists them, so with several
            // adapters the choice depends on that order.
            foreach (var ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ip;
                }
            }
            // Null is returned when the host name resolves only to non-IPv4 addresses.
            return null;
        }

        // Return - Identified local IPv4 Subnet mask.
        [MethodImpl(MethodImplOptions.NoInlining)] public static IPAddress GetSubnetMask(IPAddress address)
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                foreach (UnicastIPAddressInformation unicastIPAddressInformation in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (unicastIPAddressInformation.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // The match must be exact across all interfaces. The first adapter holding
                        // the address supplies the mask.
                        if (address.Equals(unicastIPAddressInformation.Address))
                        {
                            return unicastIPAddressInformation.IPv4Mask;
                        }
                    }
                }
            }
            // Reached when no adapter holds the address, including any IPv6 address, since those
            // are skipped above.
            throw new ArgumentException(string.Format("Can't find subnetmask for IP address '{0}'", address));
        }
    }
}
