namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;
    using Microsoft.VirtualManager.Remoting;

    /// <summary>
    /// Context of the conversion from a VM to an OVF envelope: the files, disks, networks and
    /// capability profiles that the virtual system refers to.
    /// </summary>
    public class ConversionContext
    {
        /// <summary>
        /// Every map starts empty, so an envelope built before any Create call has no files, disks
        /// or networks.
        /// </summary>
        public ConversionContext(Guid taskId)
        {
            FileDefinitions = new Dictionary<Guid, File_Type>();
            DiskDefinitions = new Dictionary<Guid, VirtualDiskDesc_Type>();
            NetworkDefinitions = new Dictionary<string, NetworkSection_TypeNetwork>();
            CapabilityProfileDefinitions = new Dictionary<string, HardwareCapabilityProfileInfo>();
        }

        /// <summary>Files of the References section, keyed by the id of the VMM object.</summary>
        public Dictionary<Guid, File_Type> FileDefinitions { get; private set; }

        /// <summary>Disks of the DiskSection, keyed by the id of the virtual hard disk.</summary>
        public IDictionary<Guid, VirtualDiskDesc_Type> DiskDefinitions { get; private set; }

        /// <summary>Networks of the NetworkSection, keyed by the logical network's name.</summary>
        public Dictionary<string, NetworkSection_TypeNetwork> NetworkDefinitions { get; private set; }

        public Dictionary<string, HardwareCapabilityProfileInfo> CapabilityProfileDefinitions { get; private set; }

        public void CreateCapabilityProfileDefinition(HardwareCapabilityProfileInfo capabilityProfile)
        {
            // Assigning by name means a later profile with the same name replaces the earlier one.
            CapabilityProfileDefinitions[capabilityProfile.Name] = capabilityProfile;
        }

        /// <summary>
        /// A VHD already registered returns its existing entry, so a disk used by several drives
        /// appears once in References.
        /// </summary>
        public File_Type CreateFileDefinition(StandaloneVirtualHardDisk vhd)
        {
            File_Type file;
            if (!FileDefinitions.TryGetValue(vhd.ID, out file))
            {
                file = new File_Type();
                // Count is read before Add, so ids follow first registration: the first disk gets
                // "file1", the third distinct disk "file3".
                file.id = "file" + (FileDefinitions.Count + 1);
                file.href = vhd.Name;
                file.size = (ulong)vhd.Size;
                FileDefinitions.Add(vhd.ID, file);
            }
            return file;
        }

        /// <summary>
        /// Disk and network sections are added only when they have entries; with none, Section is
        /// an empty array while References is still set.
        /// </summary>
        public EnvelopeType GetEnvelope()
        {
            EnvelopeType envelope = new EnvelopeType();
            envelope.References = FileDefinitions.Values.ToArray();
            List<Section_Type> sections = new List<Section_Type>();
            if (DiskDefinitions.Count > 0)
            {
                DiskSection_Type diskSection = new DiskSection_Type();
                diskSection.Info = Helper.CreateMsg(OvfConstants.DiskSectionInfo);
                diskSection.Disk = DiskDefinitions.Values.ToArray();
                sections.Add(diskSection);
            }
            if (NetworkDefinitions.Count > 0)
            {
                NetworkSection_Type networkSection = new NetworkSection_Type();
                networkSection.Info = Helper.CreateMsg(OvfConstants.NetworkSectionInfo);
                networkSection.Network = NetworkDefinitions.Values.ToArray();
                sections.Add(networkSection);
            }
            envelope.Section = sections.ToArray();
            return envelope;
        }
    }
}
