// Stand-in for the Windows registry (Microsoft.Win32.Registry), compiled into OVFTool.dll off Windows.
// It answers GetValue from Registry.txt beside the assembly: one value a line, "key<TAB>name<TAB>value".
// The stand-in VMM's build writes that file with the InstallPath that VMM's setup would write.
namespace Microsoft.Win32
{
    using System;
    using System.IO;

    public static class Registry
    {
        public static object GetValue(string keyName, string valueName, object defaultValue)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(Registry).Assembly.Location), "Registry.txt");
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 3 && parts[0].Equals(keyName, StringComparison.OrdinalIgnoreCase) && parts[1].Equals(valueName, StringComparison.OrdinalIgnoreCase))
                    {
                        return parts[2];
                    }
                }
            }
            return defaultValue;
        }
    }
}
