/*
 * Runs VMM PowerShell cmdlets through one shared PowerShell context, built once from the console's
 * install path in the registry. Each query method builds a generated cmdlet or a small script,
 * blocks on BeginInvoke/EndInvoke and returns the output list; the export lookup throws when no VM
 * matches. The import path turns a parsed VM description into one script text that imports each
 * VHD into a library share, stages hardware under one job group and ends with
 * New-SCVirtualMachine, then throws if any error record comes back.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using Microsoft.Win32;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCLogicalNetwork;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCUserRole;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVirtualMachine;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer.PowerShellWrappers.GetSCVMMServer;
    using Microsoft.VirtualManager.PowerShellAbstractionLayer;
    using Microsoft.VirtualManager.Remoting;
    using Microsoft.SystemCenter.VirtualMachineManager.Remoting;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    public class PowershellCommandletExecutor
    {
        /// <summary>
        /// Created once by the static constructor and shared by every method, so all calls go
        /// through the same context.
        /// </summary>
        private static IPowerShellContext psContext;
     
        private static int vmcount = 0;
        private static int vhdcount = 0;

        /// <summary>
        /// Reads InstallPath under the console setup key and appends "bin" with no separator added,
        /// e.g. ...\Console\ becomes ...\Console\bin; a missing value throws.
        /// </summary>
        public static string GetPSD1Path()
        {
            string installPath = (string)Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Microsoft System Center Virtual Machine Manager Administrator Console\\Setup", "InstallPath", null);
            if (installPath == null)
            {
                throw new Exception("Error: Run OVF Tool on a machine with VMM Server or VMM Client installed.");                
            }
            installPath = installPath + @"bin";
            return installPath;
        }
        
        /// <summary>
        /// Runs before the first use of any static member; if the registry value is absent, the
        /// exception from GetPSD1Path surfaces as a TypeInitializationException and the class stays
        /// unusable for the process.
        /// </summary>
        static PowershellCommandletExecutor()
        {
            psContext = new PowerShellContext(GetPSD1Path());
        }
                
        /// <summary>
        /// Passes the name filter to Get-SCLogicalNetwork's global list set and waits for the
        /// result by pairing BeginInvoke with EndInvoke at once; the two lookups below use the same
        /// pattern.
        /// </summary>
        public static List<LogicalNetwork> GetAllLogicalNetworks(string logicalnetworkname)
        {
            GetSCLogicalNetwork.ParameterSets.GlobalListSet parameterSet = new GetSCLogicalNetwork.ParameterSets.GlobalListSet();
            parameterSet.Name = logicalnetworkname;
            GeneratedCommand<LogicalNetwork> command = GetSCLogicalNetwork.Create(parameterSet);
            InvocationResults<LogicalNetwork> results = psContext.EndInvoke(psContext.BeginInvoke(command, null, null));
            // The cast assumes the output collection is a List of the requested type.
            return (List<LogicalNetwork>)results.Output;
        }
        public static List<UserRole> GetUserRoleByName(string userRoleName)
        {
            GetSCUserRole.ParameterSets.UnspecifiedSet parameterSet = new GetSCUserRole.ParameterSets.UnspecifiedSet();
            parameterSet.Name = userRoleName;
            GeneratedCommand<UserRole> command = GetSCUserRole.Create(parameterSet);
            InvocationResults<UserRole> results = psContext.EndInvoke(psContext.BeginInvoke(command, null, null));
            return (List<UserRole>)results.Output;
        }
        public static List<ServerConnection> GetVMMServerByName(string vmmserver)
        {
            GetSCVMMServer.ParameterSets.UnspecifiedSet parameterSet = new GetSCVMMServer.ParameterSets.UnspecifiedSet();
            parameterSet.ComputerName = vmmserver;
            GeneratedCommand<ServerConnection> command = GetSCVMMServer.Create(parameterSet);
            InvocationResults<ServerConnection> results = psContext.EndInvoke(psContext.BeginInvoke(command, null, null));
            return (List<ServerConnection>)results.Output;
        }
        /// <summary>
        /// Builds a one-line script that stores Get-SCVirtualMachine's result for the name in $VM
        /// and outputs it, and echoes the script text to the console before running it.
        /// </summary>
        public static VM GetDataForExportScript(string vmmserver, string VMName)
        {
            ScriptBuilder builder = new ScriptBuilder();
            builder.AddLine("VM", new GetSCVirtualMachine.ParameterSets.IDSet { Name = VMName });
            builder.AddVariableToOutput("VM");
            string script = builder.GenerateScript();
            System.Console.WriteLine(script);
            InvocationResults<VM> results = psContext.EndInvoke<VM>(psContext.BeginInvoke(script, null, null));
            // An empty result means no VM matched; each error record and its recommended CLI
            // action are printed before throwing.
            if (results.Output.Count == 0)
            {
                for (int i = 0; i < results.Errors.Count; i++)
                {
                    System.Console.WriteLine(results.Errors[i].ToString());
                    System.Console.WriteLine(results.Errors[i].RecommendedActionCLI);
                }

                throw new Exception("VM with given name not found " + VMName);
            }
            vmcount = results.Output.Count;
            // When several VMs share the name, only the first is returned; the counters record the
            // match count and that VM's VHD count.
            vhdcount = results.Output[0].VirtualHardDisks.Length;
            return results.Output[0];
        }

        /// <summary>
        /// Builds and runs the VMM script that copies the VHDs into the library share and creates the VM
        /// with the hardware that the OVF describes. The disks use the VHDs in the order they are given.
        /// </summary>
        public static void BuildImportScript(VirtualMachineDetail vm, string vmmServerName, string LibrarySharePath, List<string> VHDSourcePath, string libraryServerName, string VMName, bool allowUnencryptedTransfer, bool overwrite)
        {
            // Each disk drive needs a VHD path, and extra paths are allowed: three paths and two
            // drives import all three VHDs but attach only the first two.
            if (VHDSourcePath.Count < vm.virtualDiskDrives.Count)
            {
                throw new Exception("Error: The OVF describes " + vm.virtualDiskDrives.Count + " disks; specify a VHD for each in VHDSourcePath.");
            }
            // Shared by every import line; Path.GetFullPath resolves a relative share path against
            // the current directory.
            string importOptions = " -SharePath " + Quote(Path.GetFullPath(LibrarySharePath)) + (allowUnencryptedTransfer ? " -AllowUnencryptedTransfer" : "") + (overwrite ? " -Overwrite" : "");
            StringBuilder script = new StringBuilder();
            // Makes any cmdlet error terminate the script, so later lines do not run after a
            // failed one.
            script.AppendLine("$ErrorActionPreference = 'Stop'");
            script.AppendLine("$VMMServer = Get-SCVMMServer -ComputerName " + Quote(vmmServerName));
            // A fresh GUID is made for each call, and every hardware line and the final
            // New-SCVirtualMachine pass this same $JobGroup.
            script.AppendLine("$JobGroup = [guid]'" + Guid.NewGuid() + "'");
            foreach (SCSCIAdapterDetail adapter in vm.scsiAdapters)
            {
                // Prefixing Shared with $ turns a value printed as True or False into the
                // PowerShell boolean variable.
                script.AppendLine("New-SCVirtualScsiAdapter -JobGroup $JobGroup -AdapterID " + adapter.DeviceID + " -ShareVirtualScsiAdapter $" + adapter.Shared + " -ScsiControllerType " + adapter.SCSIControllerType);
            }
            for (int i = 0; i < VHDSourcePath.Count; i++)
            {
                script.AppendLine("$VHD = Import-SCLibraryPhysicalResource -SourcePath " + Quote(Path.GetFullPath(VHDSourcePath[i])) + importOptions);
                // Paths are matched to drives by position: path i goes to drive i.
                if (i < vm.virtualDiskDrives.Count)
                {
                    VirtualDiskDriveDetail disk = vm.virtualDiskDrives[i];
                    // Overwrites the caller's drive detail with the VHD file name as a side
                    // effect.
                    disk.FileName = Path.GetFileName(VHDSourcePath[i]);
                    // Upper-casing the bus type makes a switch parameter, e.g. "scsi" becomes
                    // -SCSI, followed by the drive's bus and LUN.
                    script.AppendLine("New-SCVirtualDiskDrive -JobGroup $JobGroup -" + disk.vhdBusType.ToUpper() + " -Bus " + disk.Bus + " -LUN " + disk.Lun + " -VirtualHardDisk $VHD -VolumeType " + Quote(disk.volumeType.ToString()));
                }
            }
            foreach (DVDDriveDetail dvd in vm.dvdDrives)
            {
                // An ISO is looked up by name and the first match is used; with no ISO the drive
                // is added empty.
                script.AppendLine("New-SCVirtualDVDDrive -JobGroup $JobGroup -Bus " + dvd.Bus + " -LUN " + dvd.Lun + (dvd.ISO == null ? "" : " -ISO (Get-SCISO -Name " + Quote(dvd.ISO) + " | Select-Object -First 1)"));
            }
            foreach (NICDetail nic in vm.nics)
            {
                // Optional drops a parameter whose value is null, and Quote keeps null as null, so
                // a NIC without a MAC address or logical network emits neither parameter.
                script.AppendLine("New-SCVirtualNetworkAdapter -JobGroup $JobGroup -MACAddressType " + nic.EthernetAddressType + " -IPv4AddressType " + nic.IPv4AddressType + " -IPv6AddressType " + nic.IPv6AddressType
                    + Optional(" -MACAddress ", Quote(nic.EthernetAddress)) + Optional(" -VirtualNetworkAdapterType ", nic.NICType) + Optional(" -EnableMACAddressSpoofing $", nic.MACSpoofingEnabled)
                    + Optional(" -LogicalNetwork ", nic.logicalNetworkName == null ? null : "(Get-SCLogicalNetwork -Name " + Quote(nic.logicalNetworkName) + " | Select-Object -First 1)"));
            }
            foreach (COMPortDetail port in vm.comPorts)
            {
                // The -NoAttach switch is added only when Type is exactly "NoAttach"; the pipe and
                // text file parameters appear only when set.
                script.AppendLine("Set-SCVirtualCOMPort -JobGroup $JobGroup -GuestPort " + port.PortNumber + Optional(" -NamedPipe ", Quote(port.NamedPipe)) + Optional(" -TextFile ", Quote(port.TextFile)) + (port.Type == "NoAttach" ? " -NoAttach" : ""));
            }
            foreach (FloppyDriveDetail floppy in vm.floppyDrives)
            {
                script.AppendLine("Set-SCVirtualFloppyDrive -JobGroup $JobGroup -VirtualFloppyDisk (Get-SCVirtualFloppyDisk -ID '" + floppy.VfdId + "')");
            }
            // CPU count falls back to "1" when unset, boot order entries are joined with commas,
            // and flag values get a $ prefix to become PowerShell booleans.
            script.AppendLine("New-SCVirtualMachine -JobGroup $JobGroup -Name " + Quote(VMName) + " -VMMServer $VMMServer -CPUCount " + Quote(vm.ProcessorCount ?? "1")
                + Optional(" -CPUReserve ", Quote(vm.CPUReserve)) + Optional(" -CPUMaximumPercent ", Quote(vm.CPUMax)) + Optional(" -CPURelativeWeight ", Quote(vm.Priority)) + Optional(" -CPUExpectedUtilizationPercent ", vm.ExpectedCPUUtilization)
                + " -LimitCPUForMigration $" + vm.LimitProcessorForMigration + " -LimitCPUFunctionality $" + vm.LimitProcessorFunctionality
                + " -MemoryMB " + vm.Memory + " -DynamicMemoryEnabled $" + vm.DynamicMemoryEnabled + Optional(" -DynamicMemoryMaximumMB ", Quote(vm.MaxMemory))
                + Optional(" -DynamicMemoryBufferPercentage ", Quote(vm.TargetAvailableMemoryPercent)) + Optional(" -MemoryWeight ", Quote(vm.MemoryWeight))
                + " -VirtualVideoAdapterEnabled $" + vm.VirtualVideoAdapterEnabled + Optional(" -MonitorMaximumCount ", Quote(vm.MonitorMaximumCount)) + Optional(" -MonitorResolutionMaximum ", Quote(vm.MonitorResolutionMaximum))
                + " -HighlyAvailable $" + vm.IsHighlyAvailable + " -NumLock $" + vm.NumLockEnabled + Optional(" -BootOrder ", vm.BootOrder == null ? null : string.Join(",", vm.BootOrder))
                + Optional(" -DiskIO ", vm.DiskIO) + Optional(" -NetworkUtilization ", vm.NetworkUtilization)
                + Optional(" -Description ", Quote(vm.Description)) + Optional(" -CostCenter ", Quote(vm.CostCenter)) + Optional(" -Tag ", Quote(vm.Tag)) + " -QuotaPoint " + vm.QuotaPoint);
            System.Console.WriteLine(script);
            // The whole script runs in one invocation and the caller waits for it to end.
            InvocationResults<VM> results = psContext.EndInvoke<VM>(psContext.BeginInvoke(script.ToString(), null, null));
            // Every error record, with its recommended action when there is one, goes into one
            // exception message, one record per line.
            if (results.Errors.Count > 0)
            {
                StringBuilder message = new StringBuilder("Error: Import of VM " + VMName + " failed.");
                for (int i = 0; i < results.Errors.Count; i++)
                {
                    message.AppendLine().Append(results.Errors[i].ToString());
                    if (results.Errors[i].RecommendedActionCLI != null)
                    {
                        message.AppendLine().Append(results.Errors[i].RecommendedActionCLI);
                    }
                }
                throw new Exception(message.ToString());
            }
        }

        /// <summary>
        /// Makes a PowerShell single-quoted literal by doubling embedded quotes, e.g. a'b becomes
        /// 'a''b'; null stays null so Optional can omit the parameter.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? null : "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Returns the parameter text followed by the value's string form, or an empty string for
        /// null; (" -DiskIO ", 5) gives " -DiskIO 5".
        /// </summary>
        private static string Optional(string parameter, object value)
        {
            return value == null ? "" : parameter + value;
        }
    }
}
