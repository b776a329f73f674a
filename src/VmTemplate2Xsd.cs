/*
 * Converts a VM object model into OVF serialization types. Process resets its working state and
 * builds one virtual system. The system has a hardware section of resource allocation entries for
 * memory, video, CPU, controllers and drives, plus capability profile and operating system
 * sections. Disk, file, network and capability profile definitions go into the shared
 * ConversionContext, so items referenced more than once are defined once and the envelope can
 * carry them. Platform-specific content comes from virtual hooks that return null or do nothing
 * here and can be overridden in a subclass. GetVmSystem or GetEnvelope must be called after
 * Process, since they turn the collected lists into arrays.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool  {

    using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;
    using Microsoft.VirtualManager.Remoting;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using Microsoft.VirtualManager.DB;
    using Microsoft.VirtualManager.Utils;

    /// <summary>
    /// Base implementation of IVirtualizationPlatform; every hook in the EXTENSIONTYPE region has
    /// an empty default, so a plain instance leaves the platform-specific values unset.
    /// </summary>
    public class VmTemplate2Xsd : IVirtualizationPlatform {
        #region OVF Section

        /// <summary>
        /// Virtual system under construction; its Items are filled only when GetVmSystem runs.
        /// </summary>
        private VirtualSystem_Type vmSystem;
        /// <summary>
        /// Hardware section created by Process; its Item array is copied from rasds in GetVmSystem.
        /// </summary>
        private VirtualHardwareSection_Type hardwareSection;
        /// <summary>
        /// Context of the conversion from VM to Virtual System
        /// </summary>
        public ConversionContext conversionContext;
        /// <summary>
        /// List of RASDs
        /// </summary>
        private List<RASD_Type> rasds;
        /// <summary>
        /// IDE adapter key is adapter id
        /// </summary>
        private Dictionary<byte, RASD_Type> ideAdapters;
        /// <summary>
        /// SCSI adapter key is adapter id
        /// </summary>
        private Dictionary<byte, RASD_Type> scsiAdapters;
        /// <summary>
        /// Network adapter key is objectId
        /// </summary>
        private Dictionary<Guid, RASD_Type> networkAdapters;
        /// <summary>
        /// Device counter for device ids
        /// </summary>
        private Int32 rasdId;

        /// <summary>
        /// Post-increment returns the current value first, so after Process resets the counter the
        /// first RASD gets id 0.
        /// </summary>
        private int GetRasdId() { return rasdId++; }

        #endregion

        #region EXTENSIONTYPE

        /// <summary>
        /// Base returns null, so the hardware section's VirtualSystemType stays unset unless an
        /// override supplies one.
        /// </summary>
        public virtual cimString getVirtualSystemType() {
            return null;
        }

        public virtual void commonTags() {
        }

        /// <summary>
        /// Process adds whatever this returns directly to the RASD list, between memory and CPU.
        /// </summary>
        public virtual RASD_Type SetVideoAdapter(VM vm) {
            return null;
        }

        /// <summary>
        /// Process calls this after network adapters and before disks; the base does nothing, so
        /// COM port entries appear only if an override adds them, for example through
        /// ProcessVirtualComPort.
        /// </summary>
        public virtual void SetVirtualCOMPorts(VM vm) {
        }

        public virtual cimString SetMemoryAllocationUnits() {
            return null;
        }

        /// <summary>
        /// Reached only through VmmVhdFormatToOvfDiskFormat when a disk definition is first
        /// created.
        /// </summary>
        public virtual String SetOvfDiskFormat(VHDFormatType vhdFormat) {
            return null;
        }

        public virtual cimString SetResourceSubType(VirtualNetworkAdapter nic) {
            return null;
        }

        public virtual XmlElement[] SetAnyElement(VirtualNetworkAdapter nic) {
            return null;
        }

        public virtual XmlAttribute[] VMMOnlyTags(VM vm) {
            return null;
        }

        public virtual XmlElement[] VMMOnlyTagsForCPU(VM vm) {
            return null;
        }

        public virtual XmlElement[] VMMOnlyTagsForOS(VM vm) {
            return null;
        }

        public virtual XmlElement[] VMMOnlyHWSectionTags(VM vm) {
            return null;
        }

        public virtual cimString[] VMMOnlyTagForDVDDrive(VirtualDVDDrive dvdDrive) {
            return null;
        }

        public virtual XmlElement VMMOnlyTagShared(VirtualSCSIAdapter adapter) {
            return null;
        }

        public virtual XmlElement VMMOnlyTagCreateNewDisk(VirtualDiskDrive diskDrive) {
            return null;
        }

        public virtual XmlElement VMMOnlyTagVolumeType(VirtualDiskDrive diskDrive) {
            return null;
        }

        public virtual cimString SetSCSIResourceSubType(VirtualSCSIAdapter adapter) {
            return null;
        }

        #endregion

        #region Hyper-V logic for processing VMTemplate to OVF

        /// <summary>
        /// Created once per instance, not in Process; holds the hardware, capability profile and OS
        /// sections in the order Process adds them.
        /// </summary>
        private List<Section_Type> sections = new List<Section_Type>();

        /// <summary>
        /// Leaves conversionContext null, so the public field must be assigned before Process
        /// reaches capability profiles, disks, floppies, DVDs, networks or GetEnvelope.
        /// </summary>
        public VmTemplate2Xsd() {
        }

        public VmTemplate2Xsd(Guid taskId) {
            this.conversionContext = new ConversionContext(taskId);
        }

        /// <summary>
        /// Projects the file definitions into a map from their key to their href.
        /// </summary>
        private Dictionary<Guid, String> GetPhysicalObjectIds() {
            return conversionContext.FileDefinitions.ToDictionary(fileDef => fileDef.Key, fileDef => fileDef.Value.href);
        }

        /// <summary>
        /// Processes <see cref="VM"/> and collects all the Xml blocks needed
        /// for Ovf serialization
        /// </summary>
        /// <param name="vm"></param>
        public void Process(VM vm) {
            // Fresh containers are created on each call, so values from an earlier Process are not
            // carried over.
            vmSystem = new VirtualSystem_Type();
            hardwareSection = new VirtualHardwareSection_Type();
            hardwareSection.Info = Helper.CreateMsg(OvfConstants.HardwareSectionInfo);
            hardwareSection.System = new VSSD_Type();
            hardwareSection.System.ElementName = Helper.CreateCimString(OvfConstants.HardwareSystemElementName);
            hardwareSection.System.InstanceID = Helper.CreateCimString(vm.Name);
            hardwareSection.System.VirtualSystemType = this.getVirtualSystemType();
            // Added first, so the hardware section comes ahead of the capability profile and OS
            // sections in Items.
            sections.Add(hardwareSection);
            rasds = new List<RASD_Type>();
            // Reset before CreateIdeAdapters, so the two IDE controllers always take ids 0 and 1.
            rasdId = 0;
            ideAdapters = new Dictionary<byte, RASD_Type>();
            scsiAdapters = new Dictionary<byte, RASD_Type>();
            networkAdapters = new Dictionary<Guid, RASD_Type>();
            // Needs the dictionaries and list created just above, and must run before any drive is
            // bound to an IDE bus.
            CreateIdeAdapters();
            vmSystem.Name = Helper.CreateMsg(vm.Name);
            vmSystem.id = vm.Name;
            vmSystem.Info = Helper.CreateMsg(vm.Description);
            vmSystem.AnyAttr = VMMOnlyTags(vm);
            hardwareSection.Any = VMMOnlyHWSectionTags(vm);
            // Memory
            SetMemory(vm);
            // Video
            RASD_Type video = SetVideoAdapter(vm);
            rasds.Add(video);
            // CPU
            SetCpu(vm);
            // CapabiliyProfileSection
            CapabilityProfileSection_Type capabilityProfileSection = CreateCapabilityProfileSection(vm);
            // CreateCapabilityProfileSection returns null when the VM has no profile, and then no
            // section is added.
            if (capabilityProfileSection != null)
                sections.Add(capabilityProfileSection);
            // OperatingSystem
            if (vm.OperatingSystem != null) {
                OperatingSystemSection_Type operatingSystemSection = new OperatingSystemSection_Type();
                operatingSystemSection.Any = VMMOnlyTagsForOS(vm);
                operatingSystemSection.Info = Helper.CreateMsg(OvfConstants.OperatingSystemSectionInfo);
                // Fixed id of 0; nothing in this class derives it from the VM's operating system.
                operatingSystemSection.id = 0;
                sections.Add(operatingSystemSection);
            }
            // Adapters
            foreach (VirtualSCSIAdapter adapter in vm.VirtualSCSIAdapters) {
                ProcessVirtualScsiAdapter(adapter);
            }
            foreach (VirtualNetworkAdapter netAdapter in vm.VirtualNetworkAdapters) {
                ProcessVirtualNetworkAdapter(netAdapter);
            }
            SetVirtualCOMPorts(vm);

            // Disks
            foreach (VirtualDiskDrive diskDrive in vm.VirtualDiskDrives) {
                ProcessVirtualDiskDrive(diskDrive, vm);
            }
            // DVDs
            foreach (VirtualDVDDrive dvdDrive in vm.VirtualDVDDrives) {
                ProcessVirtualDvdDrive(dvdDrive, vm);
            }
            // Floppies
            ProcessVirtualFloppyDrive(vm.VirtualFloppyDrive);
        }

        /// <summary>
        /// Properties are sorted by Name with the default string comparer, so the output order does
        /// not depend on input order; each value is typed as a string, and an empty input yields a
        /// section with an empty Items array.
        /// </summary>
        internal static ProductSection_Type CreateCustomPropertiesSection(IEnumerable<CustomPropertyValue> customPropertyValues) {
            ProductSection_Type sectionResult = new ProductSection_Type();
            sectionResult.@class = OvfConstants.CustomPropertiesClassId;
            sectionResult.Info = Helper.CreateMsg(OvfConstants.CustomPropertiesSectionInfo);
            List<ProductSection_TypeProperty> properties = new List<ProductSection_TypeProperty>();
            foreach (CustomPropertyValue customPropertyValue in customPropertyValues.OrderBy(c => c.Name)) {
                var property = new ProductSection_TypeProperty();
                property.key = customPropertyValue.Name;
                property.type = OvfConstants.StringType;
                property.value = customPropertyValue.Value;
                properties.Add(property);
            }
            sectionResult.Items = properties.ToArray();
            return sectionResult;
        }

        /// <summary>
        /// Helper method to create a <see cref="CapabilityProfileSection_Type"/>
        /// from the VM or Application Profile's <see cref="HardwareCapabilityProfileInfo"/>
        /// </summary>
        /// <param name="container"></param>
        /// <returns></returns>
        public CapabilityProfileSection_Type CreateCapabilityProfileSection(VM container) {
            CapabilityProfileSection_Type capabilityProfileSection = null;
            // Without a capability profile the method returns null rather than an empty section.
            if (container.CapabilityProfile != null) {
                capabilityProfileSection = new CapabilityProfileSection_Type();
                capabilityProfileSection.Info = Helper.CreateMsg(OvfConstants.CapabilityProfilesSectionInfo);
                List<CapabilityProfile> capabilityProfiles = new List<CapabilityProfile>();

                // The full profile definition lives in the conversion context; this section only
                // carries a reference by name.
                conversionContext.CreateCapabilityProfileDefinition(container.CapabilityProfile);
                CapabilityProfile virtualSystemCapabilityProfile = new CapabilityProfile() { name = container.CapabilityProfile.Name };
                capabilityProfiles.Add(virtualSystemCapabilityProfile);

                capabilityProfileSection.CapabilityProfile = capabilityProfiles.ToArray();
            }                    
            
            return capabilityProfileSection;
        }

        public static GrantedToSectionType CreateGrantedToSection(IList<AccessControlData> grantedToList) {
            GrantedToSectionType grantedSection = null;
            // A null or empty list returns null, so callers get no section instead of an empty
            // one.
            if (grantedToList != null && grantedToList.Count > 0) {
                grantedSection = new GrantedToSectionType();
                grantedSection.Info = Helper.CreateMsg(OvfConstants.GrantedToSectionInfo);
                List<UserOrGroupType> userOrGroupList = new List<UserOrGroupType>();

                UserOrGroupType userOrGroupEntry;
                foreach (AccessControlData accessControlInfo in grantedToList) {
                    userOrGroupEntry = new UserOrGroupType();
                    if (accessControlInfo.UserOrGroup != null) {//AccessControlData can be without a user-group but with a role info
                        userOrGroupEntry.UserName = accessControlInfo.UserOrGroup.Name;
                        userOrGroupEntry.UserSID = accessControlInfo.UserOrGroup.Sid;
                    }
                    // The role is copied even when there is no user or group, giving an entry with
                    // only UserRole set.
                    userOrGroupEntry.UserRole = accessControlInfo.RoleName;
                    userOrGroupList.Add(userOrGroupEntry);
                }
                grantedSection.UserOrGroup = userOrGroupList.ToArray();
            }
            return grantedSection;
        }

        /// <summary>
        /// Helper method to create all Resource Allocation Setting Data objects
        /// </summary>
        /// <param name="resourceType"><see cref="CimVirtualizationResourceType"/> enum to decide resource type</param>
        /// <param name="elementName">Element Name as defined in OVF specification</param>
        public RASD_Type CreateRasd(CimVirtualizationResourceType resourceType, string elementName) {
            // Every call consumes the next id, so the order of calls decides each RASD's id.
            return Helper.CreateRasd(resourceType, elementName, GetRasdId());
        }

        /// <summary>
        /// Processes the <see cref="VirtualSCSIAdapter"/> and creates RASD for it
        /// </summary>
        /// <param name="adapter"></param>
        public void ProcessVirtualScsiAdapter(VirtualSCSIAdapter adapter) {
            RASD_Type rasd = CreateRasd(CimVirtualizationResourceType.ScsiController, OvfConstants.ScsiControllerElementName);
            // The controller's address is its bus number, the same value used as its key in
            // scsiAdapters.
            rasd.Address = Helper.CreateCimString(adapter.Bus);
            // Defining resource sub type
            rasd.ResourceSubType = SetSCSIResourceSubType(adapter);
            List<XmlElement> any = new List<XmlElement>();
            XmlElement shared = VMMOnlyTagShared(adapter);
            any.Add(shared);
            rasd.Any = any.ToArray();
            // Keeping context    
            scsiAdapters.Add(adapter.Bus, rasd);
            // Adding to the list 
            rasds.Add(rasd);
        }

        /// <summary>
        /// Processes the <see cref="VirtualNetworkAdapter"/> and creates RASD for it
        /// </summary>
        /// <param name="nic"></param>
        public void ProcessVirtualNetworkAdapter(VirtualNetworkAdapter nic) {
            RASD_Type rasd = CreateRasd(CimVirtualizationResourceType.NetworkAdapter, OvfConstants.NetworkAdapterElementName);
            // Keeping context
            networkAdapters.Add(nic.ID, rasd);
            if (nic.EthernetAddressType == EthernetAddressType.Static) {
                // A MAC address is written only for static addressing; the ASCII bytes of the
                // MACAddress string are handed to Converter.FormatMACAddress.
                rasd.Address = Helper.CreateCimString(Converter.FormatMACAddress(Encoding.ASCII.GetBytes(nic.MACAddress)));
            }
            // Defining connection type
            rasd.ResourceSubType = SetResourceSubType(nic);
            // Storing connection mode and logical network name
            rasd.Any = SetAnyElement(nic);
            // Any failure is written to the console and rethrown with throw;, which keeps the
            // original stack trace.
            try {
                if (nic.LogicalNetwork != null) {
                    // Network definitions are shared by name, so several adapters on one logical
                    // network point at one definition.
                    NetworkSection_TypeNetwork net = CreateNetworkDefinition(nic.LogicalNetwork);
                    rasd.Connection = new cimString[] { Helper.CreateCimString(net.name) };
                }
            }
            catch (Exception e) {
                Console.WriteLine("Exception :: " + e);
                throw;
            }            
            // Adding to the list 
            rasds.Add(rasd);
        }

        /// <summary>
        /// Processes the <see cref="VirtualDiskDrive"/> and creates RASD for it
        /// </summary>
        /// <param name="diskDrive"></param>
        public void ProcessVirtualDiskDrive(VirtualDiskDrive diskDrive, VM vm) {
            RASD_Type rasd = CreateRasd(CimVirtualizationResourceType.DiskDrive, OvfConstants.DiskDriveElementName);
            List<XmlElement> any = new List<XmlElement>();
            // if no VHD, then we consider as "create new disk" case
            if (diskDrive.PendingDiskAssociation && diskDrive.VirtualHardDisk == null) {
                rasd.HostResource = new cimString[] { Helper.CreateCimString("Any") };
            }
            else if (diskDrive.VirtualHardDisk != null) {
                VirtualDiskDesc_Type diskDesc = CreateDiskDefinition(diskDrive.VirtualHardDisk);
                // Points at the disk definition by its diskId, which CreateDiskDefinition takes
                // from the file definition id, so a VHD attached twice yields the same reference.
                rasd.HostResource = new cimString[] { Helper.CreateCimString(OvfConstants.OvfDiskReferencePrefix + diskDesc.diskId) };
                XmlElement createNewDisk = VMMOnlyTagCreateNewDisk(diskDrive);
                any.Add(createNewDisk);
            }
            // The volume type tag is added in every case, whether or not a VHD is present.
            XmlElement volume = VMMOnlyTagVolumeType(diskDrive);
            any.Add(volume);
            rasd.Any = any.ToArray();
            // Defining disk parameters
            SetDiskBinding(diskDrive, rasd);
            // Adding to the list 
            rasds.Add(rasd);
        }

        /// <summary>
        /// Processes the <see cref="VirtualCOMPort"/> and creates RASD for it
        /// </summary>
        /// <param name="comPort"></param>
        public void ProcessVirtualComPort(VirtualCOMPort comPort) {
            RASD_Type rasd = CreateRasd(CimVirtualizationResourceType.SerialPort, OvfConstants.ComPortElementName);
            // Port numbers are one-based and the address is zero-based: PortNumber 1 becomes
            // address 0, and PortNumber 2 becomes address 1.
            rasd.Address = Helper.CreateCimString((byte)(comPort.PortNumber - 1));
            List<XmlElement> any = new List<XmlElement>();
            // Only settings that are present are written: empty strings are skipped, and
            // WaitForModem is written only when it has a value.
            if (!String.IsNullOrEmpty(comPort.NamedPipe))
                any.Add(Helper.CreateAnyElement("NamedPipe", comPort.NamedPipe));
            if (!String.IsNullOrEmpty(comPort.TextFile))
                any.Add(Helper.CreateAnyElement("TextFile", comPort.TextFile));
            if (comPort.WaitForModem != null)
                any.Add(Helper.CreateAnyElement("WaitForModem", comPort.WaitForModem.Value));
            rasd.Any = any.ToArray();
            // Adding new RASD to RASD list
            rasds.Add(rasd);
        }

        /// <summary>
        /// Processes the <see cref="VirtualFloppyDrive"/> and creates RASD for it
        /// </summary>
        /// <param name="floppyDrive"></param>
        public void ProcessVirtualFloppyDrive(VirtualFloppyDrive floppyDrive) {
            // The drive RASD is created even without a disk, so the drive itself still appears in
            // the hardware section.
            RASD_Type rasd = CreateRasd(CimVirtualizationResourceType.FloppyDrive, OvfConstants.FloppyDriveElementName);
            // It can be no floppy in the drive
            if (floppyDrive.VirtualFloppyDisk != null) {
                // The file is keyed by the drive's ID, not the disk's, and the indexer assignment
                // replaces any earlier entry under that key.
                rasd.HostResource = new cimString[] { Helper.CreateCimString(OvfConstants.OvfFileReferencePrefix + floppyDrive.ID) };

                File_Type file = new File_Type();
                file.id = floppyDrive.ID.ToString();
                file.AnyAttr = MediumAttributes(floppyDrive.VirtualFloppyDisk);
                // The href is the same drive ID string as the file id.
                file.href = file.id;
                file.size = (ulong)floppyDrive.VirtualFloppyDisk.Size;
                conversionContext.FileDefinitions[floppyDrive.ID] = file;
            }

            rasds.Add(rasd);
        }

        /// <summary>
        /// Processes the <see cref="VirtualDVDDrive"/> and creates RASD for it
        /// </summary>
        /// <param name="dvdDrive"></param>
        /// <param name="vm"></param>
        public void ProcessVirtualDvdDrive(VirtualDVDDrive dvdDrive, VM vm) {
            RASD_Type rasd = CreateRasd(CimVirtualizationResourceType.DvdDrive, OvfConstants.DvdDriveElementName);
            // It can be two options: 1) Windows drive; 2) ISO
            if (dvdDrive.ISO != null) {
                // Both the ISO and the host drive cases take their host resource from the same
                // hook, which returns null in the base.
                rasd.HostResource = this.VMMOnlyTagForDVDDrive(dvdDrive);
                File_Type file = new File_Type();
                file.id = dvdDrive.ISO.ID.ToString();
                file.AnyAttr = MediumAttributes(dvdDrive.ISO);
                file.href = file.id;
                file.size = (ulong)dvdDrive.ISO.Size;
                // Keyed by the ISO's ID, so two drives that share an ISO leave one file entry,
                // written by the last drive processed.
                conversionContext.FileDefinitions[dvdDrive.ISO.ID] = file;
                // Check for "Link to ISO instead of backing up" option
                if (dvdDrive.ISOLinked) {
                    rasd.Any = new XmlElement[] { Helper.CreateAnyElement("ISOLinked", dvdDrive.ISOLinked) };
                }
            }
            else if (!String.IsNullOrEmpty(dvdDrive.HostDrive)) {
                rasd.HostResource = this.VMMOnlyTagForDVDDrive(dvdDrive);
            }
            // Defining disk parameters
            SetDiskBinding(dvdDrive, rasd);
            // Adding new RASD to RASD list
            rasds.Add(rasd);
        }

        /// <summary>
        /// Attributes that let import find the medium (ISO or VFD) in the library again
        /// </summary>
        private static XmlAttribute[] MediumAttributes(Microsoft.VirtualManager.Engine.ImageLibrary.LibObjectBase medium) {
            // Name, family name and release are written as extra attributes on the file entry.
            return new XmlAttribute[] { Helper.CreateAnyAttribute("resourceName", medium.Name),
                Helper.CreateAnyAttribute("resourceFamilyName", medium.FamilyName),
                Helper.CreateAnyAttribute("resourceRelease", medium.Release) };
        }

        public RASD_Type GetNicRasdById(Guid id) {
            // Only adapters from the most recent Process are present; an unknown ID throws
            // KeyNotFoundException.
            return networkAdapters[id];
        }

        public VirtualSystem_Type GetVmSystem() {
            // Copies the current lists into arrays on each call, so it reflects everything
            // collected by Process up to now.
            hardwareSection.Item = rasds.ToArray();
            vmSystem.Items = sections.ToArray();
            return vmSystem;
        }

        public EnvelopeType GetEnvelope() {
            // The context's envelope carries the shared disk, file, network and profile
            // definitions; the virtual system is attached to it here.
            EnvelopeType envelope = conversionContext.GetEnvelope();
            envelope.Item = GetVmSystem();
            return envelope;
        }

        public void SetDiskBinding(IDriveBinding driveBinding, RASD_Type diskRasd) {
            // IDE drives can only use bus 0 or 1, the keys CreateIdeAdapters creates; a SCSI drive
            // needs its adapter processed earlier, or the lookup throws KeyNotFoundException.
            if (driveBinding.BusType == VHDBusType.IDE) {
                // The parent is the controller's InstanceID as set by Helper.CreateRasd; for
                // example, a drive on IDE bus 1 points at the second IDE controller RASD.
                diskRasd.Parent = Helper.CreateCimString(ideAdapters[driveBinding.Bus].InstanceID.Value);
            }
            else if (driveBinding.BusType == VHDBusType.SCSI) {
                diskRasd.Parent = Helper.CreateCimString(scsiAdapters[driveBinding.Bus].InstanceID.Value);
            }
            // The address is set for every bus type, even one that gets no Parent.
            diskRasd.Address = Helper.CreateCimString(driveBinding.Lun);
        }

        public void SetCpu(VM vm) {
            RASD_Type cpu = CreateRasd(CimVirtualizationResourceType.Processor, OvfConstants.ProcessorElementName);
            // VirtualQuantity is the number of virtual processors.
            cpu.VirtualQuantity = Helper.CreateCimUnsignedLong(vm.CPUCount);            
            // Using "Percent"
            cpu.AllocationUnits = Helper.CreateCimString(OvfConstants.DefaultProcessorAllocationUnits);
            // Reservation and limit are expressed in the percent allocation units set just above.
            cpu.Reservation = Helper.CreateCimUnsignedLong(vm.CPUReserve);            
            cpu.Limit = Helper.CreateCimUnsignedLong(vm.CPUMax);

            cpu.Any = this.VMMOnlyTagsForCPU(vm);

            rasds.Add(cpu);
        }

        public void SetMemory(VM vm) {
            RASD_Type memory = CreateRasd(CimVirtualizationResourceType.Memory, OvfConstants.MemoryElementName);
            // The memory amount is written as is; its units come from the SetMemoryAllocationUnits
            // hook.
            memory.VirtualQuantity = Helper.CreateCimUnsignedLong((ulong)vm.Memory);             
            memory.AllocationUnits = this.SetMemoryAllocationUnits();

            // The dynamic memory elements and the weight are written only when dynamic memory is
            // enabled, and the weight only when it has a value.
            if (vm.DynamicMemoryEnabled) {
                memory.Any = new XmlElement[] { Helper.CreateAnyElement("DynamicMemoryEnabled", vm.DynamicMemoryEnabled),
                    Helper.CreateAnyElement("TargetMemoryBuffer", vm.MemoryAvailablePercentage.ToString())};
                if (vm.MemoryWeight != null) {
                    memory.Weight = Helper.CreateCimUnsignedInt((uint)vm.MemoryWeight.Value);
                }
            }

            rasds.Add(memory);
        }

        public VirtualDiskDesc_Type CreateDiskDefinition(StandaloneVirtualHardDisk vhd) {
            // Definitions are cached by VHD ID, so the same VHD on several drives produces one
            // file definition and one disk definition.
            if (!conversionContext.DiskDefinitions.ContainsKey(vhd.ID)) {
                File_Type fileDef = conversionContext.CreateFileDefinition(vhd);
                VirtualDiskDesc_Type diskDef = new VirtualDiskDesc_Type();
                // diskId and fileRef are both the file definition id, which ties the disk to its
                // file entry.
                diskDef.diskId = fileDef.id;
                List<XmlAttribute> xmlAttributes = new List<XmlAttribute>();
                xmlAttributes.Add(Helper.CreateAnyAttribute("diskType", vhd.VHDType.ToString()));
                diskDef.AnyAttr = xmlAttributes.ToArray();
                // The capacity is the VHD size as a string, in the default capacity allocation
                // units.
                diskDef.capacity = vhd.Size.ToString();
                diskDef.capacityAllocationUnits = OvfConstants.DefaultCapacityAllocationUnits;
                diskDef.format = VmmVhdFormatToOvfDiskFormat(vhd.VHDFormatType);
                diskDef.fileRef = fileDef.id;
                conversionContext.DiskDefinitions.Add(vhd.ID, diskDef);
            }
            return conversionContext.DiskDefinitions[vhd.ID];
        }

        public String VmmVhdFormatToOvfDiskFormat(VHDFormatType vhdFormat) {
            return SetOvfDiskFormat(vhdFormat);
        }

        public NetworkSection_TypeNetwork CreateNetworkDefinition(LogicalNetwork network) {
            // Keyed by network name, so networks with the same name share one definition, and the
            // first description registered is kept.
            if (!conversionContext.NetworkDefinitions.ContainsKey(network.Name)) {
                NetworkSection_TypeNetwork netDef = new NetworkSection_TypeNetwork();
                netDef.name = network.Name;
                netDef.Description = Helper.CreateMsg(network.Description);
                conversionContext.NetworkDefinitions.Add(network.Name, netDef);
            }            
            return conversionContext.NetworkDefinitions[network.Name];
        }

        public void CreateIdeAdapters() {
            // Creates buses 0 and 1; the loop variable is a byte so it matches the ideAdapters key
            // type.
            for (byte bus = 0; bus < MaxIdeAdapters; bus++) {
                RASD_Type ideAdapter = CreateRasd(CimVirtualizationResourceType.IdeController, OvfConstants.IdeControllerElementName);
                ideAdapter.Address = Helper.CreateCimString(bus);
                ideAdapters.Add(bus, ideAdapter);
                rasds.Add(ideAdapter);
            }
        }

        /// <summary>
        /// Fixes how many IDE controllers CreateIdeAdapters creates and so which IDE bus numbers
        /// SetDiskBinding can resolve.
        /// </summary>
        const Int32 MaxIdeAdapters = 2;
        [System.ComponentModel.TypeConverterAttribute(typeof(VMSCSIControllerTypeEnumHelper))]
        public enum VMSCSIControllerType {
            DefaultTypeNoType = 1,
            LsiLogic = 2,
            BusLogic = 3,
            ParaVirtualSCSI = 4,
            LsiLogicSAS = 5
        }

        #endregion
    }
}
