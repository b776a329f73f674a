/*
 * Declares the numeric CIM resource type codes for virtual hardware and the contract each
 * virtualization platform fulfils when a VM is turned into OVF. A platform supplies the virtual
 * system type, its namespace setup, per-device RASD content and its own extension elements and
 * attributes, and builds the envelope through Process and GetEnvelope.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using System;
    using System.Xml;
    using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;
    using Microsoft.VirtualManager.Remoting;

    /// <summary>
    /// Each value is written as a decimal string into a RASD ResourceType by Helper.CreateRasd, so
    /// VideoAdapter becomes "24"; changing a number changes the OVF output.
    /// </summary>
    public enum CimVirtualizationResourceType
    {
        Other = 1,
        Processor = 3,
        Memory = 4,
        IdeController = 5,
        ScsiController = 6,
        NetworkAdapter = 10,
        FloppyDrive = 14,
        CDDrive = 15,
        DvdDrive = 16,
        DiskDrive = 17,
        DiskImage = 19,
        SerialPort = 21,
        ParallelPort = 22,
        VideoAdapter = 24
    }

    public interface IVirtualizationPlatform
    {
        cimString getVirtualSystemType();

        void commonTags();

        RASD_Type SetVideoAdapter(VM vm);

        void SetVirtualCOMPorts(VM vm);

        cimString SetMemoryAllocationUnits();

        String SetOvfDiskFormat(VHDFormatType vhdFormat);

        cimString SetResourceSubType(VirtualNetworkAdapter nic);

        XmlElement[] SetAnyElement(VirtualNetworkAdapter nic);

        void Process(VM vm);

        EnvelopeType GetEnvelope();

        cimString SetSCSIResourceSubType(VirtualSCSIAdapter adapter);

        XmlAttribute[] VMMOnlyTags(VM vm);

        XmlElement[] VMMOnlyTagsForCPU(VM vm);

        XmlElement[] VMMOnlyTagsForOS(VM vm);

        XmlElement[] VMMOnlyHWSectionTags(VM vm);

        cimString[] VMMOnlyTagForDVDDrive(VirtualDVDDrive dvdDrive);

        XmlElement VMMOnlyTagShared(VirtualSCSIAdapter adapter);

        XmlElement VMMOnlyTagCreateNewDisk(VirtualDiskDrive diskDrive);

        XmlElement VMMOnlyTagVolumeType(VirtualDiskDrive diskDrive);
    }
}
