/*
 * Returns one MAC address for the machine, cached in a static field after the first success; if
 * none is found or enumeration throws, the error is logged, null is returned, and the next call
 * tries again.
 */
using System;
using System.Collections.Generic;
using FENDALIO.Utilities;
using System.Text;
using System.Net.NetworkInformation;

namespace LanbeLio.Client
{
    public static class MachineInformation
    {
        private static string _mac;
        public static string GetMacAddress()
        {
            if(string.IsNullOrEmpty(_mac))
            {
                try
                {
                    List<string> macAddresses = new List<string>();
                    StringBuilder sb = new StringBuilder();
                    int j = 0;
                    foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        string address = nic.GetPhysicalAddress().ToString();
                        if (!string.IsNullOrEmpty(address) && !address.Equals("00000000000000E0"))
                        {
                            macAddresses.Add(address);
                        }
                    }
                    if(macAddresses.Count > 0)
                    {
                        // Sorting picks the smallest address in string order, so the choice does
                        // not depend on the order in which interfaces are enumerated.
                        macAddresses.Sort();
                        string mac = macAddresses[0];
                        for (int i = 0; i < mac.Length; i++)
                        {
                            sb.Append(mac[i]);
                            j++;
                            if (j % 2 == 0)
                            {
                                sb.Append(":");
                            }
                        }
                        // A colon follows every second character, so 001A2B3C4D5E becomes
                        // 00:1A:2B:3C:4D:5E: and the trailing colon is cut off.
                        _mac = sb.ToString(0, sb.Length - 1);
                    }
                }
                catch(Exception e)
                {
                    FENDALIO.Logging.Logger.Default.Error(e);
                }
            }
            return _mac;
        }
    }
}
