/*
 * Holds the fixed strings that the OVF reader and writers share: virtual system types, disk format
 * identifiers, reference prefixes, allocation units, and the Info and ElementName texts of
 * sections and hardware items. It also holds two lookup collections: the set of system types that
 * import accepts, and the mapping from OVF disk format identifiers to VMM VHD formats.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using System.Collections.Generic;
    using Microsoft.VirtualManager.Remoting;

    /// <summary>
    /// Names and values of the OVF descriptions that OVF Tool reads and writes.
    /// </summary>
    public static class OvfConstants
    {
        /// <summary>
        /// The value of VirtualSystemType for each platform; the Xen writer emits the third one.
        /// </summary>
        public const string VmmV3VirtualSystemType = "Microsoft:Hyper-V";
        public const string VCenterVirtualSystemType = "vmx-07";
        public const string XenVirtualSystemType = "xen-3";

        /// <summary>Virtual system types that import accepts, lower-cased.</summary>
        public static readonly ICollection<string> VirtualSystemTypeList = new HashSet<string>
        {
            VmmV3VirtualSystemType.ToLower(),
            VCenterVirtualSystemType,
            XenVirtualSystemType,
        };

        /// <summary>
        /// This is exposed only as IEnumerable, so callers scan the pairs instead of indexing or
        /// changing them. It maps two format identifiers, one to VHD and one to VHDX.
        /// </summary>
        public static readonly IEnumerable<KeyValuePair<string, VHDFormatType>> OvfDiskFormatToVmmDiskFormatMapping = new Dictionary<string, VHDFormatType>
        {
            { "http://technet.microsoft.com/en-us/virtualserver/bb676673.aspx", VHDFormatType.VHD },
            { "http://www.microsoft.com/en-us/download/details.aspx?id=34750", VHDFormatType.VHDX },
        };

        public const string VmdkDiskFormat = "http://www.vmware.com/interfaces/specifications/vmdk.html#streamOptimized";
        /// <summary>
        /// The Xen writer returns this identifier for every disk, whatever its VHD format.
        /// </summary>
        public const string XenVhdDiskFormat = "http://www.microsoft.com/technet/virtualserver/downloads/vhdspec.mspx";

        /// <summary>
        /// These prefixes are followed by a File or Disk id in OVF references; for the first file
        /// that ConversionContext creates, the result is ovf:/file/ followed by file1.
        /// </summary>
        public const string OvfFileReferencePrefix = "ovf:/file/";
        public const string OvfDiskReferencePrefix = "ovf:/disk/";

        /// <summary>
        /// This is a DMTF programmatic unit meaning 2^20 bytes, so a capacity of 40960 in these
        /// units is 40 GiB.
        /// </summary>
        public const string DefaultCapacityAllocationUnits = "byte * 2^20";
        public const string DefaultProcessorAllocationUnits = "Percent";
        public const string StringType = "string";
        /// <summary>
        /// This is the class attribute of the ProductSection that holds the custom properties,
        /// whose entries use the type value string.
        /// </summary>
        public const string CustomPropertiesClassId = "com.microsoft.vmm.customproperties";

        /// <summary>
        /// These are Info texts of sections; ConversionContext wraps the disk and network ones with
        /// Helper.CreateMsg when it builds the envelope.
        /// </summary>
        public const string HardwareSectionInfo = "Virtual hardware requirements";
        public const string HardwareSystemElementName = "Virtual Hardware Family";
        public const string OperatingSystemSectionInfo = "The kind of installed guest operating system";
        public const string CustomPropertiesSectionInfo = "Custom properties";
        public const string CapabilityProfilesSectionInfo = "Capability profiles";
        public const string GrantedToSectionInfo = "Users and user roles granted access";
        public const string DiskSectionInfo = "Virtual disk information";
        public const string NetworkSectionInfo = "The list of logical networks";

        /// <summary>
        /// These are ElementName values of the hardware items; the Xen writer, for example, names
        /// its video item with the video value.
        /// </summary>
        public const string ProcessorElementName = "Processor";
        public const string MemoryElementName = "Memory";
        public const string VideoElementName = "Video Adapter";
        public const string IdeControllerElementName = "IDE Controller";
        public const string ScsiControllerElementName = "SCSI Controller";
        public const string NetworkAdapterElementName = "Network Adapter";
        public const string DiskDriveElementName = "Hard Disk Drive";
        public const string DvdDriveElementName = "DVD Drive";
        public const string FloppyDriveElementName = "Floppy Drive";
        public const string ComPortElementName = "COM Port";

        /// <summary>
        /// These are names of XML attributes that are looked up when OVF elements are read or
        /// written.
        /// </summary>
        public const string DiskIdAttribute = "diskId";
        public const string IdAttribute = "id";
        public const string NameAttribute = "name";
    }
}
