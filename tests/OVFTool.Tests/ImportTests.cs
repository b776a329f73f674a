/*
 * Imports OVF text through a Shell session and checks the VM that Get-SCVirtualMachine then
 * returns. Most tests start from web.ovf: whole, with one setting broken by a regular-expression
 * replacement, or with its hardware section swapped for a few hand-written items through
 * Shell.Envelope. Failures surface as RuntimeException, which Shell throws with the first
 * PowerShell error, so refusals are matched by message text.
 */
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Text.RegularExpressions;
using Microsoft.VirtualManager.DB;
using Microsoft.VirtualManager.Remoting;
using Xunit;

namespace OVFTool.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// Each test gets a new folder with fresh sys.vhd, data.vhd and tools.iso files and an
        /// empty library share.
        /// </summary>
        private readonly Shell shell = new Shell();

        [Fact]
        public void ImportCreatesTheVmWithAllItsHardware()
        {
            // The ISO must be in the library before the import, or the DVD drive of web.ovf has no
            // ISO to link to.
            shell.Run("Import-SCLibraryPhysicalResource -SourcePath tools.iso -SharePath library");

            VM vm = shell.Import(Shell.WebOvf);

            Assert.Equal(2, vm.CPUCount);
            Assert.Equal(10u, vm.CPUReserve);
            Assert.Equal(80u, vm.CPUMax);
            Assert.True(vm.LimitCPUForMigration);
            Assert.Equal(20, vm.ExpectedCPUUtilization);
            Assert.Equal(1024, vm.Memory);
            Assert.True(vm.DynamicMemoryEnabled);
            // Memory and DynamicMemoryMaximumMB are read as separate values, 1024 and 2048.
            Assert.Equal(2048, vm.DynamicMemoryMaximumMB);
            Assert.Equal(20, vm.MemoryAvailablePercentage);
            Assert.Equal(5000, vm.MemoryWeight);
            Assert.True(vm.NumLockEnabled);
            Assert.Equal(new[] { BootDevice.CD, BootDevice.IdeHardDrive, BootDevice.PxeBoot, BootDevice.Floppy }, vm.BootOrder);

            Assert.Equal(VMSCSIControllerType.LsiLogic, vm.VirtualSCSIAdapters.Single().ScsiControllerType);
            Assert.Equal(new[] { "sys.vhd", "data.vhd" }, vm.VirtualDiskDrives.Select(d => d.VirtualHardDisk.Name));
            Assert.Equal(new[] { VHDBusType.IDE, VHDBusType.SCSI }, vm.VirtualDiskDrives.Select(d => d.BusType));
            Assert.Equal(VolumeType.BootAndSystem, vm.VirtualDiskDrives[0].VolumeType);
            // The import copies both VHDs into the library share inside the session's folder.
            Assert.True(File.Exists(shell["library/sys.vhd"]) && File.Exists(shell["library/data.vhd"]));

            VirtualDVDDrive dvd = vm.VirtualDVDDrives.Single();
            Assert.Equal(new byte[] { 1, 0 }, new[] { dvd.Bus, dvd.Lun });
            Assert.Equal("tools.iso", dvd.ISO.Name);

            VirtualNetworkAdapter nic = vm.VirtualNetworkAdapters[0];
            Assert.Equal(EthernetAddressType.Static, nic.EthernetAddressType);
            // The MAC is stored as colon-separated upper-case hex pairs.
            Assert.Equal("00:15:5D:01:02:03", nic.MACAddress);
            Assert.Equal(EthernetAddressType.Static, nic.IPv4AddressType);
            Assert.Equal("corp", nic.LogicalNetwork.Name);
            Assert.Equal(NICType.Synthetic, nic.VirtualNetworkAdapterType);
            // The second adapter has a dynamic MAC and is emulated, the opposite of the first.
            Assert.Equal(EthernetAddressType.Dynamic, vm.VirtualNetworkAdapters[1].EthernetAddressType);
            Assert.Equal(NICType.Emulated, vm.VirtualNetworkAdapters[1].VirtualNetworkAdapterType);

            VirtualCOMPort port = vm.VirtualCOMPorts.Single();
            Assert.Equal(1, port.PortNumber);
            Assert.Equal(@"\\.\pipe\com1", port.NamedPipe);
        }

        [Fact]
        public void ExistingLibraryFilesAreReplacedOnlyWithOverwrite()
        {
            shell.Import(Shell.WebOvf);

            // The second import copies the same files into the same share and fails because they
            // are already there.
            Assert.Contains("already exists in the library share", Assert.ThrowsAny<RuntimeException>(() => shell.Import(Shell.WebOvf)).Message);
            Assert.NotNull(shell.Import(Shell.WebOvf, "-Overwrite"));
        }

        [Theory]
        [InlineData("missing.ovf", "sys.vhd", "$lib", "Specified ImportVMPath doesn't exist")]
        [InlineData("sys.vhd", "sys.vhd", "$lib", "Only ovf format is supported")]
        [InlineData("in.ovf", "missing.vhd", "$lib", "Specified VHDSourcePath doesn't exist")]
        [InlineData("in.ovf", "tools.iso", "$lib", "Specified VHDSourcePath doesn't point to a VHD")]
        [InlineData("in.ovf", "sys.vhd", "([Microsoft.VirtualManager.Remoting.LibraryServer]::new())", "Invalid library server object")]
        public void ImportChecksItsParameters(string ovf, string vhd, string libraryServer, string error)
        {
            // A valid in.ovf is written first, so in each row only the one parameter under test is
            // wrong.
            File.WriteAllText(shell["in.ovf"], Shell.WebOvf);

            // "missing.ovf" and "missing.vhd" name no file, "sys.vhd" is refused as the OVF,
            // "tools.iso" is refused as a VHD, and a LibraryServer created inside the script is
            // refused where $lib works.
            Assert.Contains(error, shell.Fails("Import-SCVirtualMachine -ImportVMPath '" + shell[ovf] + "' -VMMServerObject $vmm -LibraryServerObject " + libraryServer + " -LibrarySharePath library -VHDSourcePath '" + shell[vhd] + "' -VMName x"));
        }

        [Theory]
        [InlineData("</ovf:VirtualSystem>", "<ovf:EulaSection><ovf:Info>Licence</ovf:Info></ovf:EulaSection>$0", "Import of templates with Eula is not supported")]
        [InlineData("(ovf:VirtualSystem)([ >])", "$1Collection$2", "Import of Service Templates or appliances is not supported")]
        [InlineData("Microsoft:Hyper-V", "vbox-1", "UnknownVirtualSystemType")]
        [InlineData("<ovf:Name>web", "$0/01", "Virtual Machine Config Name has Invalid Character")]
        [InlineData(">20</vmm:ExpectedCPUUtilization", ">150</vmm:ExpectedCPUUtilization", "ExpectedCPUUtilization")]
        [InlineData(">5000</rasd:Weight", ">20000</rasd:Weight", "Weight")]
        [InlineData(@"<rasd:Address>0</rasd:Address>(\s*<rasd:ElementName>COM)", "<rasd:Address>2</rasd:Address>$1", "Address")]
        [InlineData("<vmm:BootOrder>CD", "<vmm:BootOrder>Tape", "Tape")]
        public void ImportRefusesWhatVmmCannotCreate(string pattern, string replacement, string error)
        {
            // Each row rewrites web.ovf with Regex.Replace, where $0 is the whole match and $1, $2
            // its groups: a EULA section before the end of the virtual system, both VirtualSystem
            // tags renamed to VirtualSystemCollection, an unknown system type, "/01" inserted into
            // the name after "web", an expected CPU use of 150, a weight of 20000, the COM port
            // moved from address 0 to 2, and Tape as first boot device; each import must fail with
            // the given text.
            Assert.Contains(error, Assert.ThrowsAny<RuntimeException>(() => shell.Import(Regex.Replace(Shell.WebOvf, pattern, replacement))).Message);
        }

        [Fact]
        public void ImportReadsOldStyleControllersVMwareAdaptersAndLimitsInMHz()
        {
            // Envelope keeps web.ovf around a hardware section of only these items: a processor
            // with a Limit of 50000, two disks with Address and AddressOnParent but no Parent
            // controller, and two VMware adapter subtypes.
            VM vm = shell.Import(Shell.Envelope(@"
                <ovf:Item><rasd:Limit>50000</rasd:Limit><rasd:ResourceType>3</rasd:ResourceType><rasd:VirtualQuantity>1</rasd:VirtualQuantity></ovf:Item>
                <ovf:Item><rasd:Address>0</rasd:Address><rasd:AddressOnParent>0</rasd:AddressOnParent><rasd:ResourceType>17</rasd:ResourceType></ovf:Item>
                <ovf:Item><rasd:Address>0</rasd:Address><rasd:AddressOnParent>5</rasd:AddressOnParent><rasd:ResourceType>17</rasd:ResourceType></ovf:Item>
                <ovf:Item><rasd:ResourceSubType>e1000</rasd:ResourceSubType><rasd:ResourceType>10</rasd:ResourceType></ovf:Item>
                <ovf:Item><rasd:ResourceSubType>vmxnet3</rasd:ResourceSubType><rasd:ResourceType>10</rasd:ResourceType></ovf:Item>"));

            // The limit of 50000 is expected as CPUMax 50.
            Assert.Equal(50u, vm.CPUMax);
            // Without a Parent, the disk with AddressOnParent 0 comes back on IDE and the one with
            // 5 on SCSI.
            Assert.Equal(new[] { VHDBusType.IDE, VHDBusType.SCSI }, vm.VirtualDiskDrives.Select(d => d.BusType));
            // The items declare no SCSI controller, yet the SCSI disk comes with exactly one
            // adapter.
            Assert.Single(vm.VirtualSCSIAdapters);
            // e1000 becomes Emulated and vmxnet3 Synthetic.
            Assert.Equal(new[] { NICType.Emulated, NICType.Synthetic }, vm.VirtualNetworkAdapters.Select(n => n.VirtualNetworkAdapterType));
        }

        [Fact]
        public void ImportKeepsTheVmsOwnSettingsADisabledVideoAdapterCdDrivesAndDisksWithoutAddress()
        {
            // These items disable the video adapter with a VMM element, declare IDE controllers
            // with InstanceID 3 and 4 at addresses 0 and 1, hang two disks without AddressOnParent
            // on controller 3 and a CD drive (CIM type 15) on controller 4; the Replace adds cost
            // center, tag and quota points as VMM attributes of the virtual system.
            VM vm = shell.Import(Shell.Envelope(@"
                <ovf:Item><rasd:ResourceType>24</rasd:ResourceType><vmm:VirtualVideoAdapterEnabled>false</vmm:VirtualVideoAdapterEnabled></ovf:Item>
                <ovf:Item><rasd:Address>0</rasd:Address><rasd:InstanceID>3</rasd:InstanceID><rasd:ResourceType>5</rasd:ResourceType></ovf:Item>
                <ovf:Item><rasd:Address>1</rasd:Address><rasd:InstanceID>4</rasd:InstanceID><rasd:ResourceType>5</rasd:ResourceType></ovf:Item>
                <ovf:Item><rasd:Parent>3</rasd:Parent><rasd:ResourceType>17</rasd:ResourceType></ovf:Item>
                <ovf:Item><rasd:Parent>3</rasd:Parent><rasd:ResourceType>17</rasd:ResourceType></ovf:Item>
                <ovf:Item><rasd:Parent>4</rasd:Parent><rasd:ResourceType>15</rasd:ResourceType></ovf:Item>").Replace("ovf:id=\"web\"", "ovf:id=\"web\" vmm:costCenter=\"Sales\" vmm:tag=\"frontend\" vmm:quotaPoints=\"3\""));

            // The description comes from web.ovf, which Envelope leaves untouched outside the
            // hardware section.
            Assert.Equal(new[] { "Web server", "Sales", "frontend" }, new[] { vm.Description, vm.CostCenter, vm.Tag });
            Assert.Equal(3, vm.QuotaPoint);
            Assert.False(vm.VirtualVideoAdapterEnabled);
            // Disks without an address get LUNs 0 and 1 in the order they appear.
            Assert.Equal(new byte[] { 0, 1 }, vm.VirtualDiskDrives.Select(d => d.Lun));
            // The CD drive under the controller at address 1 lands on bus 1, LUN 0.
            Assert.Equal(new byte[] { 1, 0 }, vm.VirtualDVDDrives.Select(d => new[] { d.Bus, d.Lun }).Single());
        }
    }
}
