/*
 * Holds one saved network profile and applies it to its adapter by running netsh and waiting for
 * it. Public setters let Json.NET write the profile, and ToString returns ConfigName so the
 * ListBox shows that name.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;

namespace ipConfig
{
    public class IpConfig
    {
        /*
         * Задание параметров конфигурации
         */
        public int SetConfig()
        {
            // Returns -1 without starting a process when the adapter name contains a double quote,
            // which would break the quoted argument, or when a static profile has a field that is
            // not IPv4.
            if ((InterfaceName != null && InterfaceName.Contains("\"")) ||
                (!Dhcp && !(IsIpv4Address(Ip) && IsIpv4Address(Netmask) && IsIpv4Address(Gateway))))
                return -1;

            var process = new Process();
            var processStartInfo = new ProcessStartInfo();
            processStartInfo.FileName = "netsh";
            processStartInfo.Arguments = 
                Dhcp ? 
                $"interface ip set address \"{InterfaceName}\" dhcp" : 
                $"interface ip set address \"{InterfaceName}\" static {Ip} {Netmask} {Gateway} 1";
            processStartInfo.UseShellExecute = false;
            processStartInfo.CreateNoWindow = true;
            process.StartInfo = processStartInfo;
            process.Start();
            process.WaitForExit();

            // ExitCode is read before the using block disposes the process; WaitForExit above
            // guarantees it is available.
            using (process) return process.ExitCode;
        }

        private static bool IsIpv4Address(string value)
        {
            IPAddress address;
            return IPAddress.TryParse(value, out address) && address.AddressFamily == AddressFamily.InterNetwork;
        }

        public string ConfigName { get; set; } = string.Empty;
        public string InterfaceName { get; set; } = string.Empty;
        public bool Dhcp { get; set; } = false;
        public string Ip { get; set; } = string.Empty;
        public string Netmask { get; set; } = string.Empty;
        public string Gateway { get; set; } = string.Empty;

        public IpConfig (string configname, string interfacename, bool dhcp, string ip, string netmask, string gateway)
        {
            ConfigName = configname;
            InterfaceName = interfacename;
            Dhcp = dhcp;
            Ip = ip;
            Netmask = netmask;
            Gateway = gateway;
        }

        public override string ToString()
        {
            return ConfigName;
        }
    }
}
