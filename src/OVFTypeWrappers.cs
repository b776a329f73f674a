/*
 * Plain data holders with public fields that describe a virtual machine and its devices as read
 * from an OVF envelope, with VirtualMachineDetail holding one list per device kind built from the
 * other classes. The types have no behaviour, so every field starts at its CLR default until the
 * converter assigns it. Nullable fields can mark a value as absent separately from zero.
 */
using System;
using System.Collections.Generic;
using Microsoft.VirtualManager.Remoting;

namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    /// <summary>
    /// Filled by Xsd2VirtualMachine and consumed by BuildImportScript.
    /// </summary>
    public class VirtualMachineDetail
    {
        public Guid ID;
        public string Name;
        public string Description;
        public string CostCenter;
        public string Tag;
        public uint QuotaPoint;
        public string Accessibility;
        public bool IsHighlyAvailable;
        public string IsCustomizable;
        public string OperatingSystem;
        public string SysprepScript;
        /// <summary>
        /// Nullable so an unspecified count differs from zero.
        /// </summary>
        public int? CPUCount;
        public int? CPURelativeWeight;
        public BootDevice[] BootOrder;
        public bool NumLockEnabled;
        public int? DiskIO;
        public int? NetworkUtilization;
        /// <summary>
        /// Held as a number, while MaxMemory and the other dynamic-memory settings are strings.
        /// </summary>
        public ulong Memory;
        public bool DynamicMemoryEnabled;
        public string MaxMemory;
        public string TargetAvailableMemoryPercent;
        public string MemoryWeight;
        public bool VirtualVideoAdapterEnabled;
        public string MonitorMaximumCount;
        public string MonitorResolutionMaximum;
        public string ProcessorCount;
        public bool LimitProcessorForMigration;
        public bool LimitProcessorFunctionality;
        public int? ExpectedCPUUtilization;
        public string ProcessorType;
        public string Priority;
        public string CPUReserve;
        public string CPUMax;
        public string Owner;
        public string HostType;
        public string HostId;
        public string Location;
        public string CapabilityProfile;
        /// <summary>
        /// These lists are not created here and stay null until assigned.
        /// </summary>
        public List<SCSCIAdapterDetail> scsiAdapters;
        public List<DVDDriveDetail> dvdDrives;
        public List<VirtualDiskDriveDetail> virtualDiskDrives;
        public List<FloppyDriveDetail> floppyDrives;
        public List<COMPortDetail> comPorts;
        public List<NICDetail> nics;
    }

    public class COMPortDetail
    {
        public Guid ParentId;
        public string ParentType;
        /// <summary>
        /// A byte, so valid port numbers fall in 0 to 255.
        /// </summary>
        public byte PortNumber;
        public string NamedPipe;
        public string TextFile;
        public string Type;
    }

    public class NICDetail
    {
        public string logicalNetworkName;
        public string MACAddressType; 
        public string DeviceID;
        public string VirtualNetwork;
        public string EthernetAddress;
        public string EthernetAddressType;
        public EthernetAddressType IPv4AddressType;
        public EthernetAddressType IPv6AddressType; 
        public Guid ParentId;
        public string NICType;
        /// <summary>
        /// Nullable so a NIC with only logicalNetworkName set can be told apart from one already
        /// resolved to an ID.
        /// </summary>
        public Guid? LogicalNetworkId; 
        public string MACSpoofingEnabled;
        public string VMNetworkOptimizationEnabled;
        public string VLanEnabled;
        /// <summary>
        /// Unsigned 16-bit, so values range from 0 to 65535.
        /// </summary>
        public UInt16 VLanId;
        public string VmwAdapterIndex;
        public string VmwConnectedPortGroup;
    }

    public class SCSCIAdapterDetail
    {
        public Guid ParentId;
        public String DeviceID;
        public string Shared;
        public VMSCSIControllerType SCSIControllerType;
        public string ResourceSubType;
    }

    public class DVDDriveDetail
    {
        public Guid AdapterID;
        public String vhdBusType;
        /// <summary>
        /// Bus and Lun are bytes, limited to 0 through 255.
        /// </summary>
        public byte Bus;
        public byte Lun;
        public Guid ParentId;
        public string ISO;
       
    }

    public class FloppyDriveDetail
    {
          /// <summary>
          /// Both nullable, so a floppy drive can exist with no virtual floppy disk attached.
          /// </summary>
          public Guid? VfdId;
          public Guid? ParentId;
    }

    public class VirtualDiskDriveDetail
    {
        public Guid AdapterID;
        public String vhdBusType;
        public byte Bus;
        public byte Lun;
        public Guid ParentId;
        public String IDE;
        public VolumeType volumeType;
        public string FileName;
    }
}
