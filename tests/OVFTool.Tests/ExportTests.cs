/*
 * Exports VMs through Export-SCVirtualMachine in a Shell session and reads the written OVF with
 * LINQ to XML. The platform theory first saves a NewVm VM into the store file, which the cmdlet
 * reads, then checks system type, item order, subtypes, disk references and VMM-only tags. Another
 * test imports web.ovf, exports it and imports the export again to compare both VMs.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.VirtualManager.Engine;
using Microsoft.VirtualManager.Remoting;
using Xunit;

namespace OVFTool.Tests
{
    public class ExportTests
    {
        private static readonly XNamespace Ovf = "http://schemas.dmtf.org/ovf/envelope/1";
        private static readonly XNamespace Rasd = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingData";
        private static readonly XNamespace Vssd = "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData";
        /// <summary>
        /// Elements or attributes in this namespace are expected only in exports for the "vmm"
        /// platform.
        /// </summary>
        private static readonly XNamespace Vmm = "http://www.microsoft.com/schema/vmmst";

        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own folder while
        /// the runspace inside Shell is shared.
        /// </summary>
        private readonly Shell shell = new Shell();

        private XDocument Export(string vmName, string platform)
        {
            // The path is quoted because the temporary folder may hold spaces; each call writes
            // out.ovf in the same folder, replacing the last export.
            shell.Run("Export-SCVirtualMachine -VMName " + vmName + " -VMMServerObject $vmm -ExportVMPath '" + shell["out.ovf"] + "' -VirtualizationPlatform " + platform);
            return XDocument.Load(shell["out.ovf"]);
        }

        [Theory]
        [InlineData("vmm", "Microsoft:Hyper-V", "http://technet.microsoft.com/en-us/virtualserver/bb676673.aspx", "Emulated", null)]
        [InlineData("vcenter", "vmx-07", "http://www.vmware.com/interfaces/specifications/vmdk.html#streamOptimized", "E1000", "lsilogic")]
        [InlineData("xen", "xen-3", "http://www.microsoft.com/technet/virtualserver/downloads/vhdspec.mspx", "e1000", "buslogic")]
        public void ExportWritesTheOvfOfThePlatform(string platform, string systemType, string diskFormat, string nicSubType, string scsiSubType)
        {
            // A GUID keeps the name unique, since the store file persists across tests and runs.
            VM vm = ConversionTests.NewVm("vm" + Guid.NewGuid().ToString("N"));
            // Adding to the list alone is not enough: the cmdlet in the runspace loads the store
            // from the file itself.
            VmmStore store = VmmStore.Load();
            store.VMs.Add(vm);
            store.Save();

            XDocument ovf = Export(vm.Name, platform);

            XElement system = ovf.Root.Element(Ovf + "VirtualSystem");
            Assert.Equal(systemType, system.Descendants(Vssd + "VirtualSystemType").Single().Value);
            XElement[] items = system.Descendants(Ovf + "Item").ToArray();
            string[] kinds = items.Select(i => i.Element(Rasd + "ResourceType").Value).ToArray();
            // CIM ResourceType values: 5 IDE controller, 4 memory, 24 graphics, 3 processor, 6
            // parallel SCSI adapter, 10 Ethernet adapter, 17 disk drive, 14 floppy drive, so index
            // 5 is the SCSI adapter, 6 the emulated NIC and 8 and 9 the disks.
            Assert.Equal(new[] { "5", "5", "4", "24", "3", "6", "10", "10", "17", "17", "14" }, kinds);
            Assert.Equal(nicSubType, items[6].Element(Rasd + "ResourceSubType").Value);
            // Casting a missing element to string gives null, so the "vmm" row asserts that the
            // SCSI adapter has no subtype.
            Assert.Equal(scsiSubType, (string)items[5].Element(Rasd + "ResourceSubType"));
            Assert.Equal(new[] { "ovf:/disk/file1", "ovf:/disk/file2" }, items.Skip(8).Take(2).Select(i => i.Element(Rasd + "HostResource").Value));

            Assert.Equal(new[] { "sys.vhd", "data.vhd" }, ovf.Root.Element(Ovf + "References").Elements().Select(f => (string)f.Attribute(Ovf + "href")));
            XElement[] disks = ovf.Root.Element(Ovf + "DiskSection").Elements(Ovf + "Disk").ToArray();
            Assert.Equal(new[] { "file1", "file2" }, disks.Select(d => (string)d.Attribute(Ovf + "fileRef")));
            Assert.Equal(diskFormat, (string)disks[0].Attribute(Ovf + "format"));

            bool vmmTags = ovf.Descendants().Any(e => e.Name.Namespace == Vmm || e.Attributes().Any(a => a.Name.Namespace == Vmm));
            Assert.Equal(platform == "vmm", vmmTags);
            Assert.Equal(platform == "vmm", system.Attribute(Vmm + "owner") != null);
        }

        [Fact]
        public void VmExportedAndImportedAgainMatchesTheFirst()
        {
            shell.Run("Import-SCLibraryPhysicalResource -SourcePath tools.iso -SharePath library");
            VM first = shell.Import(Shell.WebOvf);

            Export(first.Name, "vmm");
            // -Overwrite is needed because this import copies sys.vhd and data.vhd into the same
            // library share again, which ImportTests shows fails otherwise.
            VM second = shell.Import(System.IO.File.ReadAllText(shell["out.ovf"]), "-Overwrite");

            // Shell.Import names every VM with a new GUID, so the names must differ while
            // everything in Describe matches.
            Assert.NotEqual(first.Name, second.Name);
            Assert.Equal(Describe(first), Describe(second));
            Assert.Equal(first.VirtualDVDDrives.Single().ISO.ID, second.VirtualDVDDrives.Single().ISO.ID);
        }

        private static string Describe(VM vm)
        {
            // Joins with "|" the settings an export and import should keep, leaving out IDs and
            // the VM name, which differ; lists are joined with "," and device fields with "/", and
            // a missing logical network gives an empty field.
            return string.Join("|", vm.CPUCount, vm.CPUReserve, vm.CPUMax, vm.LimitCPUForMigration, vm.ExpectedCPUUtilization, vm.Memory, vm.DynamicMemoryEnabled,
                vm.MemoryAvailablePercentage, vm.MemoryWeight, vm.NumLockEnabled, string.Join(",", vm.BootOrder),
                string.Join(",", vm.VirtualDiskDrives.Select(d => d.BusType + "/" + d.Bus + "/" + d.Lun + "/" + d.VolumeType + "/" + d.VirtualHardDisk.Name)),
                string.Join(",", vm.VirtualDVDDrives.Select(d => d.Bus + "/" + d.Lun + "/" + d.ISO.Name)),
                string.Join(",", vm.VirtualNetworkAdapters.Select(n => n.EthernetAddressType + "/" + n.MACAddress + "/" + n.VirtualNetworkAdapterType + "/" + n.IPv4AddressType + "/" + (n.LogicalNetwork == null ? "" : n.LogicalNetwork.Name))),
                string.Join(",", vm.VirtualCOMPorts.Select(p => p.PortNumber + "/" + p.NamedPipe)));
        }

        [Theory]
        [InlineData("nosuchvm", "vmm", "VM with given name not found")]
        [InlineData("nosuchvm", "hyperv", "Unknown VirtualizationPlatform")]
        public void ExportFailsOnAnUnknownVmOrPlatform(string vmName, string platform, string error)
        {
            // "nosuchvm" is never added to the store, and "hyperv", unlike "vmm", "vcenter" and
            // "xen", is reported as an unknown platform.
            Assert.Contains(error, shell.Fails("Export-SCVirtualMachine -VMName " + vmName + " -VMMServerObject $vmm -ExportVMPath out.ovf -VirtualizationPlatform " + platform));
        }
    }
}
