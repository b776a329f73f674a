/*
 * Builds a VM in memory, turns it into an OVF envelope with VMMPlatformImpl, writes the envelope
 * as XML text and reads it back, then has Xsd2VirtualMachine rebuild the VM from it. The check
 * therefore covers what survives the XML form, not only the object graph. NewVm is shared with
 * ExportTests, which saves the same VM to the store and exports it through the cmdlet.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.SystemCenter.VirtualMachineManager.OVFTool;
using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;
using Microsoft.VirtualManager.DB;
using Microsoft.VirtualManager.Remoting;
using Xunit;

namespace OVFTool.Tests
{
    public class ConversionTests
    {
        /// <summary>A VM of the stand-in VMM with two processors, 2 GB, two network adapters and an IDE and a SCSI disk.</summary>
        internal static VM NewVm(string name)
        {
            VM vm = new VM { ID = Guid.NewGuid(), Name = name, Description = "Web server", CPUCount = 2, Memory = 2048 };
            vm.VirtualSCSIAdapters.Add(new VirtualSCSIAdapter { Bus = 0, ScsiID = 7 });
            // The MAC is twelve bare lower-case hex digits; after the round trip it is expected
            // upper-case with colons between pairs.
            vm.VirtualNetworkAdapters.Add(new VirtualNetworkAdapter { ID = Guid.NewGuid(), EthernetAddressType = EthernetAddressType.Static, MACAddress = "00155d010203", VirtualNetworkAdapterType = NICType.Emulated });
            vm.VirtualNetworkAdapters.Add(new VirtualNetworkAdapter { ID = Guid.NewGuid(), VirtualNetworkAdapterType = NICType.Synthetic });
            vm.VirtualDiskDrives.Add(new VirtualDiskDrive { BusType = VHDBusType.IDE, VolumeType = VolumeType.BootAndSystem, VirtualHardDisk = new StandaloneVirtualHardDisk { ID = Guid.NewGuid(), Name = "sys.vhd", Size = 4096 } });
            vm.VirtualDiskDrives.Add(new VirtualDiskDrive { BusType = VHDBusType.SCSI, Lun = 1, VirtualHardDisk = new StandaloneVirtualHardDisk { ID = Guid.NewGuid(), Name = "data.vhd", Size = 2048, VHDFormatType = VHDFormatType.VHDX } });
            return vm;
        }

        [Fact]
        public void VmConvertedToOvfAndBackKeepsItsHardware()
        {
            IVirtualizationPlatform platform = new VMMPlatformImpl(Guid.Empty);
            platform.commonTags();
            platform.Process(NewVm("web"));
            StringWriter ovf = new StringWriter();
            new XmlSerializer(typeof(EnvelopeType)).Serialize(ovf, platform.GetEnvelope());

            EnvelopeType envelope = (EnvelopeType)new XmlSerializer(typeof(EnvelopeType), "Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd").Deserialize(new StringReader(ovf.ToString()));
            Xsd2VirtualMachine xsd2VirtualMachine = new Xsd2VirtualMachine();
            xsd2VirtualMachine.ProcessEnvelope(envelope);
            VirtualMachineDetail vm = xsd2VirtualMachine.vm;

            // Values come back in other types: CPUCount 2 as the string "2" and Memory 2048 as an
            // unsigned long.
            Assert.Equal("2", vm.ProcessorCount);
            Assert.Equal(2048UL, vm.Memory);
            // Adapter order is kept, and each NICType returns as its enum name.
            Assert.Equal(new[] { "Emulated", "Synthetic" }, vm.nics.ConvertAll(n => n.NICType));
            Assert.Equal("00:15:5D:01:02:03", vm.nics[0].EthernetAddress);
            // Bus types return as the strings "Ide" and "Scsi", not as the VHDBusType names IDE
            // and SCSI.
            Assert.Equal(new[] { "Ide", "Scsi" }, vm.virtualDiskDrives.ConvertAll(d => d.vhdBusType));
            Assert.Equal(VolumeType.BootAndSystem, vm.virtualDiskDrives[0].volumeType);
            Assert.Equal(1, vm.virtualDiskDrives[1].Lun);
            // One SCSI adapter goes in and one comes out, so the SCSI disk does not add a second
            // one.
            Assert.Single(vm.scsiAdapters);
        }
    }
}
