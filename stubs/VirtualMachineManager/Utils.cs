// Stand-in for VMM's utility library (Microsoft.VirtualManager.Utils): object kinds, the limits of a
// Hyper-V virtual machine, name and MAC address rules, and account lookups.
namespace Microsoft.VirtualManager.Utils
{
    using System;
    using System.ComponentModel;
    using System.Security.Principal;
    using System.Text;

    public enum CarmineObjectType { VM, VHD, ISO, VFD, LogicalNetwork, UserRole }

    public enum CarmineObjectLockType { None }

    public enum VirtualizationPlatform { HyperV, VMWareESX, XENServer }

    public class ObjectNotFoundException : Exception
    {
        public ObjectNotFoundException(string message) : base(message) { }
    }

    public class CommonLimits
    {
        public static readonly CommonLimits Instance = new CommonLimits();

        public int MaxCOMPorts { get { return 2; } }
        public long MaxMemoryInMB { get { return 1048576; } }
        public int MaxRelativePriority { get { return 10000; } }
        public int MaxIdeAdapters { get { return 2; } }
        public int NumDevicesPerIDEBus { get { return 2; } }
        public int MaxSCSIAdapters { get { return 4; } }
        public int NumDevicesPerScsiBus { get { return 64; } }
    }

    public static class MonitorResolutionLimits
    {
        // Resolutions of the synthetic video adapter, with the most monitors each one allows.
        private static readonly string[] Resolutions = { "1024x768", "1280x1024", "1600x1200", "1920x1200" };
        private static readonly int[] MaxMonitors = { 4, 4, 3, 2 };

        public static int GetMonitorResolutionIndex(int monitorCount, string resolution)
        {
            int index = Array.FindIndex(Resolutions, r => r.Equals(resolution, StringComparison.OrdinalIgnoreCase));
            return (index >= 0 && monitorCount <= MaxMonitors[index]) ? index : -1;
        }
    }

    public static class VSHelper
    {
        private const string InvalidVmNameCharacters = "\\/:*?\"<>|";

        public static bool IsInvalidVmName(string name)
        {
            return name.Trim().Length == 0 || name.IndexOfAny(InvalidVmNameCharacters.ToCharArray()) >= 0;
        }
    }

    public static class Converter
    {
        /// <summary>Formats the text of a MAC address, given as its ASCII bytes, as six colon-separated hex pairs.</summary>
        public static string FormatMACAddress(byte[] macText)
        {
            StringBuilder digits = new StringBuilder();
            foreach (char c in Encoding.ASCII.GetString(macText))
            {
                if (Uri.IsHexDigit(c))
                {
                    digits.Append(char.ToUpperInvariant(c));
                }
            }
            if (digits.Length != 12)
            {
                throw new FormatException("Invalid MAC address: " + Encoding.ASCII.GetString(macText));
            }
            for (int i = 10; i > 0; i -= 2)
            {
                digits.Insert(i, ':');
            }
            return digits.ToString();
        }
    }

    public static class AccountHelper
    {
        public static bool TryGetSecurityIdentifier(NTAccount account, out SecurityIdentifier sid)
        {
            try
            {
                sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
                return true;
            }
            catch (Exception e) when (e is IdentityNotMappedException || e is SystemException)
            {
                sid = null;
                return false;
            }
        }
    }

    public class VMSCSIControllerTypeEnumHelper : EnumConverter
    {
        public VMSCSIControllerTypeEnumHelper(Type type) : base(type) { }
    }
}
