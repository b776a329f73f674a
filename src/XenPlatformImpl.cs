/*
 * Writes a VM as an OVF for Xen by overriding hooks of VmTemplate2Xsd: system type, memory units,
 * disk format, network and SCSI subtypes, and the video and COM port items. commonTags stores the
 * Citrix prefix and namespace in static Helper fields, which the export cmdlet then reads when it
 * binds prefixes. Those fields are shared, so the most recently called writer decides the
 * namespace.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using System;
    using System.Xml;
    using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;
    using Microsoft.VirtualManager.Remoting;

    /// <summary>
    /// Writes a VM as an OVF for Citrix XenServer: Xen's system type, VHD disks, Xen's adapter types
    /// and the Citrix extension namespace, without the VMM-only tags.
    /// </summary>
    public class XenPlatformImpl : VmTemplate2Xsd
    {
        public XenPlatformImpl(Guid taskId) : base(taskId)
        {
        }

        public override void commonTags()
        {
            Helper.NamespacePrefix = "xenovf";
            Helper.Namespace = "http://schemas.citrix.com/ovf/envelope/1";
        }

        public override cimString getVirtualSystemType()
        {
            return Helper.CreateCimString(OvfConstants.XenVirtualSystemType);
        }

        /// <summary>
        /// The video item is built from constants alone, so the VM's own video settings are not
        /// used.
        /// </summary>
        public override RASD_Type SetVideoAdapter(VM vm)
        {
            return CreateRasd(CimVirtualizationResourceType.VideoAdapter, OvfConstants.VideoElementName);
        }

        /// <summary>
        /// Each COM port of the VM is passed in order to the base class's ProcessVirtualComPort.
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
            return Helper.CreateCimString("MegaBytes");
        }

        /// <summary>
        /// The same Xen identifier is returned for any input format.
        /// </summary>
        public override string SetOvfDiskFormat(VHDFormatType vhdFormat)
        {
            return OvfConstants.XenVhdDiskFormat;
        }

        public override cimString SetResourceSubType(VirtualNetworkAdapter nic)
        {
            // An Emulated adapter gets e1000, and every other adapter type gets Synthetic.
            return Helper.CreateCimString(nic.VirtualNetworkAdapterType == NICType.Emulated ? "e1000" : "Synthetic");
        }

        public override XmlElement[] SetAnyElement(VirtualNetworkAdapter nic)
        {
            // A single StaticMacAddress element records whether the adapter's address type is
            // Static.
            return new XmlElement[] { Helper.CreateAnyElement("StaticMacAddress", nic.EthernetAddressType == EthernetAddressType.Static) };
        }

        public override cimString SetSCSIResourceSubType(VirtualSCSIAdapter adapter)
        {
            // Every SCSI adapter gets the same subtype, whatever its settings.
            return Helper.CreateCimString("buslogic");
        }
    }
}
