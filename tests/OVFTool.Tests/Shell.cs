using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using Microsoft.SystemCenter.VirtualMachineManager.OVFTool;
using Microsoft.VirtualManager.Engine;
using Microsoft.VirtualManager.Remoting;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OVFTool.Tests
{
    /// <summary>
    /// A PowerShell session as a user has it: the stand-in VMM's module and OVF Tool imported, $vmm and $lib set,
    /// and a folder of its own holding sys.vhd, data.vhd, tools.iso (1000 bytes) and the library share.
    /// </summary>
    internal class Shell
    {
        /// <summary>
        /// One runspace is shared by every Shell, so the modules load only once. Tests must run one
        /// at a time because each Run changes the shared location.
        /// </summary>
        private static readonly Runspace Runspace = Open();

        public Shell()
        {
            // Each Shell gets a fresh temp folder, so in.ovf, out.ovf and the library share never
            // collide between tests.
            Folder = Directory.CreateTempSubdirectory("ovftool").FullName;
            Directory.CreateDirectory(Path.Combine(Folder, "library"));
            File.WriteAllBytes(Path.Combine(Folder, "sys.vhd"), new byte[4096]);
            File.WriteAllBytes(Path.Combine(Folder, "data.vhd"), new byte[2048]);
            File.WriteAllBytes(Path.Combine(Folder, "tools.iso"), new byte[1000]);
        }

        public string Folder { get; private set; }

        public string this[string file]
        {
            get { return Path.Combine(Folder, file); }
        }

        private static Runspace Open()
        {
            Runspace runspace = RunspaceFactory.CreateRunspace(InitialSessionState.CreateDefault());
            runspace.Open();
            VmmStore store = VmmStore.Load();
            // The corp network is added only when it is missing, so repeated runs do not add
            // duplicates. The first adapter of web.ovf is attached to it.
            if (!store.LogicalNetworks.Any(n => n.Name == "corp"))
            {
                store.LogicalNetworks.Add(new LogicalNetwork { ID = Guid.NewGuid(), Name = "corp", Description = "Corporate network" });
                store.Save();
            }
            // The module paths are passed as arguments instead of being spliced into the script,
            // so they need no quoting.
            Run(runspace, "Import-Module $args[0]; Import-Module $args[1]; $vmm = Get-SCVMMServer -ComputerName localhost; $lib = Get-SCLibraryServer -ComputerName localhost",
                Path.Combine(PowershellCommandletExecutor.GetPSD1Path(), "virtualmachinemanager.psd1"), typeof(ImportVirtualMachine).Assembly.Location);
            return runspace;
        }

        private static Collection<PSObject> Run(Runspace runspace, string script, params object[] args)
        {
            using (PowerShell ps = PowerShell.Create())
            {
                ps.Runspace = runspace;
                ps.AddScript(script);
                foreach (object arg in args)
                {
                    ps.AddArgument(arg);
                }
                Collection<PSObject> output = ps.Invoke();
                // Non-terminating errors also fail the call, and only the first error's message is
                // kept.
                if (ps.HadErrors)
                {
                    throw new RuntimeException(ps.Streams.Error[0].ToString());
                }
                return output;
            }
        }

        /// <summary>Runs a script in the session's folder; it fails on the first error.</summary>
        public Collection<PSObject> Run(string script)
        {
            // The location is reset on every call because the runspace is shared. Relative paths
            // such as tools.iso then resolve in this Shell's folder.
            return Run(Runspace, "Set-Location $args[0]; " + script, Folder);
        }

        /// <summary>The message of the error that the script fails with.</summary>
        public string Fails(string script)
        {
            return Assert.ThrowsAny<RuntimeException>(() => Run(script)).Message;
        }

        /// <summary>Imports the OVF text as a new VM with sys.vhd and data.vhd and returns that VM.</summary>
        public VM Import(string ovf, string options = "")
        {
            // The name is unique so that Get-SCVirtualMachine returns exactly one VM. Single
            // throws on none or several.
            string name = "vm" + Guid.NewGuid().ToString("N");
            File.WriteAllText(this["in.ovf"], ovf);
            Run("Import-SCVirtualMachine -ImportVMPath '" + this["in.ovf"] + "' -VMMServerObject $vmm -LibraryServerObject $lib -LibrarySharePath '" + this["library"]
                + "' -VHDSourcePath '" + this["sys.vhd"] + "','" + this["data.vhd"] + "' -VMName " + name + " -AllowUnencryptedTransfer " + options);
            return (VM)Run("Get-SCVirtualMachine -Name " + name).Single().BaseObject;
        }

        public static string WebOvf
        {
            // The file is read on every access, so callers can edit their copy freely.
            get { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "web.ovf")); }
        }

        /// <summary>An OVF of one virtual system of the given type whose hardware section holds the items.</summary>
        public static string Envelope(string items, string systemType = "Microsoft:Hyper-V")
        {
            // Everything from <ovf:System> up to the end of the hardware section is replaced. Both
            // markers must be in web.ovf, or IndexOf returns -1 and Substring throws.
            string hardware = "<ovf:System><vssd:VirtualSystemType>" + systemType + "</vssd:VirtualSystemType></ovf:System>" + items;
            string web = WebOvf;
            int start = web.IndexOf("<ovf:System>");
            int end = web.IndexOf("</ovf:VirtualHardwareSection>");
            return web.Substring(0, start) + hardware + web.Substring(end);
        }
    }
}
