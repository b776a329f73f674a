/*
 * Supplies the VMM-specific pieces of an OVF export. It points Helper at the vmm prefix and
 * namespace, returns the VMM virtual system type and allocation units, and builds the extension
 * elements and attributes that carry VMM-only settings for CPU, OS, owner, hardware, NICs, DVD
 * drives, SCSI adapters and disks. The class derives from VmTemplate2Xsd and overrides its
 * platform hooks. Its element builders depend on commonTags having set Helper's namespace first,
 * because Helper returns null elements while that namespace is empty.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;
    using Microsoft.VirtualManager.Remoting;
    
    public class VMMPlatformImpl : VmTemplate2Xsd
    {
        /// <summary>
        /// The task id seeds the conversionContext field inherited from the base class.
        /// </summary>
        public VMMPlatformImpl(Guid taskId)
        {
            conversionContext = new ConversionContext(taskId);
        }
        
        /// <summary>
        /// Must run before any tag builder here: Helper's element builders return null while
        /// Helper.Namespace is empty, and Helper's lookups match elements only in this namespace.
        /// </summary>
        public override void commonTags()
        {
            Helper.NamespacePrefix = "vmm";
            Helper.Namespace = "http://www.microsoft.com/schema/vmmst";
        }

        public override cimString getVirtualSystemType()
        {
            return Helper.CreateCimString(OvfConstants.VmmV3VirtualSystemType);
        }

        /// <summary>
        /// The RASD is always created; the three extension elements are attached only when the
        /// adapter flag is true, so null and false both leave Any unset.
        /// </summary>
        public override RASD_Type SetVideoAdapter(VM vm)
        {
            RASD_Type videoAdapter = CreateRasd(CimVirtualizationResourceType.VideoAdapter, OvfConstants.VideoElementName);
            if (vm.VirtualVideoAdapterEnabled.GetValueOrDefault() && (vm.VirtualVideoAdapterEnabled != null))
            {
                videoAdapter.Any = new XmlElement[]
                                    {
                                        Helper.CreateAnyElement("VirtualVideoAdapterEnabled", true),
                                        Helper.CreateAnyElement("MaximumMonitors", vm.MonitorMaximumCount.ToString()),
                                        Helper.CreateAnyElement("MaximumScreenResolution", vm.MonitorResolutionMaximum.ToString()),
                                    };
            }
            return videoAdapter;
        }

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
        /// Reverse lookup in the OVF-to-VMM format map: returns the first OVF key whose value
        /// equals the VMM format, or null when none does.
        /// </summary>
        public override string SetOvfDiskFormat(VHDFormatType vhdFormat)
        {
            foreach (KeyValuePair<string, VHDFormatType> kvp in OvfConstants.OvfDiskFormatToVmmDiskFormatMapping)
            {
                if (kvp.Value == vhdFormat)
                {
                    return kvp.Key;
                }
            }

            return null;
        }

        public override cimString SetResourceSubType(VirtualNetworkAdapter nic)
        {
            return Helper.CreateCimString(nic.VirtualNetworkAdapterType.ToString());
        }
        
        /// <summary>
        /// StaticMacAddress is true only for a static Ethernet address type; AllowMacSpoofing is
        /// added only when spoofing is on, so whenever it is present it reads true.
        /// </summary>
        public override XmlElement[] SetAnyElement(VirtualNetworkAdapter nic)
        {
            List<XmlElement> nicAnyElements = new List<XmlElement>();
            nicAnyElements.Add(Helper.CreateAnyElement("StaticMacAddress",
                nic.EthernetAddressType == EthernetAddressType.Static));
            nicAnyElements.Add(Helper.CreateAnyElement("IPv4AddressType", nic.IPv4AddressType.ToString()));
            nicAnyElements.Add(Helper.CreateAnyElement("IPv6AddressType", nic.IPv6AddressType.ToString()));
            if (nic.MACAddressesSpoofingEnabled)
            {
                nicAnyElements.Add(Helper.CreateAnyElement("AllowMacSpoofing", nic.MACAddressesSpoofingEnabled));
            }
            return nicAnyElements.ToArray();
        }

        /// <summary>
        /// Two boolean CPU flags, the expected utilization as text, and the benchmark processor
        /// type preceded by a "CPU Type" XML comment.
        /// </summary>
        public override XmlElement[] VMMOnlyTagsForCPU(VM vm)
        {
            return new XmlElement[] 
                { 
                    Helper.CreateAnyElement("LimitCPUID", vm.LimitCPUForMigration),
                    Helper.CreateAnyElement("LimitProcessorFeatures", vm.LimitCPUFunctionality),
                    Helper.CreateAnyElement("ExpectedCPUUtilization", vm.ExpectedCPUUtilization.ToString()),
                    Helper.CreateAnyElementWithComment("BenchmarkProcessorType", vm.CPUType.ToString(), "CPU Type"),
                };
        }
        /// <summary>
        /// The OS id is written as 32 hex digits without hyphens (Guid format N), with the OS name
        /// as an XML comment before it.
        /// </summary>
        public override XmlElement[] VMMOnlyTagsForOS(VM vm)
        {
            return new XmlElement[] {
                    Helper.CreateAnyElementWithComment("OperatingSystemId", vm.OperatingSystem.ID.ToString("N"),vm.OperatingSystem.Name)};
        }
        
        /// <summary>
        /// Owner details become attributes in the vmm namespace; a null user role is written as an
        /// empty string and tag is left out when null, while the other attributes are always
        /// present.
        /// </summary>
        public override XmlAttribute[] VMMOnlyTags(VM vm)
        {
            List<XmlAttribute> attributes = new List<XmlAttribute>
                                                {
                                                    Helper.CreateAnyAttribute("owner",
                                                                              vm.Owner),
                                                    Helper.CreateAnyAttribute("ownerSID",
                                                                              vm.OwnerSid),
                                                    Helper.CreateAnyAttribute("ownerUserRole",
                                                                              ((vm.UserRole == null) ? "" : vm.UserRole.ToString()) ),
                                                    Helper.CreateAnyAttribute("costCenter",
                                                                              vm.CostCenter),
                                                    Helper.CreateAnyAttribute("quotaPoints",
                                                                              vm.QuotaPoint.ToString()),
                                                };

            if (vm.Tag != null)
            {
                attributes.Add(Helper.CreateAnyAttribute("tag",
                                                                      vm.Tag));
            }
            return attributes.ToArray();
        }
        /// <summary>
        /// HighlyAvailable goes through the bool overload and is lower-cased; NumLock, DiskIO and
        /// network utilization go through ToString unchanged.
        /// </summary>
        public override XmlElement[] VMMOnlyHWSectionTags(VM vm)
        {
            List<XmlElement> hwSectionElements = new List<XmlElement>
                                                {
                                                    Helper.CreateAnyElement(
                                                        "HighlyAvailable",
                                                        vm.IsHighlyAvailable),
                                                        Helper.CreateAnyElement("NumLockEnabled",
                                                                            vm.NumLockEnabled.ToString()),
                                                    Helper.CreateAnyElement("DiskIO",
                                                                            vm.DiskIO.ToString()),
                                                    Helper.CreateAnyElement("NetworkUtilization",
                                                                            vm.NetworkUtilization.ToString()),
                                                };
            // Boot order is written only when set, as one comma-separated value.
            if (vm.BootOrder != null)
            {
                hwSectionElements.Add(Helper.CreateAnyElement("BootOrder",
                                                             vm.BootOrder));
            }
            return hwSectionElements.ToArray();

        }

        /// <summary>
        /// Returns a single host resource: an OVF file reference built from the prefix and the ISO
        /// id when an ISO is attached, otherwise the host drive string.
        /// </summary>
        public override cimString[] VMMOnlyTagForDVDDrive(VirtualDVDDrive dvdDrive)
        {
            cimString[] hostResourceElements;
            if (dvdDrive.ISO != null)
            {
                hostResourceElements = new cimString[]
                                            {Helper.CreateCimString(OvfConstants.OvfFileReferencePrefix + dvdDrive.ISO.ID)};
            }
            else
            {
                hostResourceElements = new cimString[] { Helper.CreateCimString(dvdDrive.HostDrive) };
            }

            return hostResourceElements;
        }

        public override XmlElement VMMOnlyTagShared(VirtualSCSIAdapter adapter)
        {
            return Helper.CreateAnyElement("Shared", adapter.Shared);
        }

        /// <summary>
        /// CreateNewDisk carries the drive's pending disk association value.
        /// </summary>
        public override XmlElement VMMOnlyTagCreateNewDisk(VirtualDiskDrive diskDrive)
        {
            return Helper.CreateAnyElement("CreateNewDisk", diskDrive.PendingDiskAssociation);            
        }
        public override XmlElement VMMOnlyTagVolumeType(VirtualDiskDrive diskDrive)
        {
            return Helper.CreateAnyElement("VolumeType", diskDrive.VolumeType.ToString());
        }
    }
}
