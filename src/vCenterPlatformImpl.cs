/*
 * Fills in the vCenter-specific steps of the VmTemplate2Xsd conversion of a VM to OVF, one
 * override per step. Disk format, SCSI subtype, video adapter and memory units are fixed for every
 * VM, while COM ports, NIC subtype and the static-MAC flag come from the VM itself.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using System;
    using System.Xml;
    using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;
    using Microsoft.VirtualManager.Remoting;

    /// <summary>
    /// Writes a VM as an OVF for VMware vCenter: VMware's system type, VMDK disks, VMware adapter types
    /// and the VMware extension namespace, without the VMM-only tags.
    /// </summary>
    public class vCenterPlatformImpl : VmTemplate2Xsd
    {
        public vCenterPlatformImpl(Guid taskId) : base(taskId)
        {
        }

        public override void commonTags()
        {
            Helper.NamespacePrefix = "vmw";
            Helper.Namespace = "http://www.vmware.com/schema/ovf";
        }

        public override cimString getVirtualSystemType()
        {
            return Helper.CreateCimString(OvfConstants.VCenterVirtualSystemType);
        }

        /// <summary>
        /// The vm argument is not read, so every VM gets the same video adapter item.
        /// </summary>
        public override RASD_Type SetVideoAdapter(VM vm)
        {
            return CreateRasd(CimVirtualizationResourceType.VideoAdapter, OvfConstants.VideoElementName);
        }

        /// <summary>
        /// One port is processed per entry, in list order; an empty list adds nothing.
        /// </summary>
        public override void SetVirtualCOMPorts(VM vm)
        {
            foreach (VirtualCOMPort vcomport in vm.VirtualCOMPorts)
            {
                ProcessVirtualComPort(vcomport);
            }
        }

        public override cimString SetMemoryAllocationUnits()
        {
            return Helper.CreateCimString(OvfConstants.DefaultCapacityAllocationUnits);
        }

        /// <summary>
        /// vhdFormat is ignored, so both VHD and VHDX disks are written as VMDK.
        /// </summary>
        public override string SetOvfDiskFormat(VHDFormatType vhdFormat)
        {
            return OvfConstants.VmdkDiskFormat;
        }

        public override cimString SetResourceSubType(VirtualNetworkAdapter nic)
        {
            // Emulated maps to "E1000"; any other adapter type, such as Synthetic, maps to
            // "VmxNet3".
            return Helper.CreateCimString(nic.VirtualNetworkAdapterType == NICType.Emulated ? "E1000" : "VmxNet3");
        }

        public override XmlElement[] SetAnyElement(VirtualNetworkAdapter nic)
        {
            // The single element holds true only for a Static address type; Dynamic gives false.
            return new XmlElement[] { Helper.CreateAnyElement("StaticMacAddress", nic.EthernetAddressType == EthernetAddressType.Static) };
        }

        public override cimString SetSCSIResourceSubType(VirtualSCSIAdapter adapter)
        {
            // Every SCSI adapter is written as "lsilogic", whatever its ScsiControllerType.
            return Helper.CreateCimString("lsilogic");
        }
    }
}
