// Stand-in for the VMM client object model (the VM and its hardware, library objects, networks, roles)
// and for the server connection objects. It holds only the members that OVF Tool and the stand-in's
// own cmdlets read or write; the real types come with the VMM console.
namespace Microsoft.SystemCenter.VirtualMachineManager.Remoting
{
    public class ServerConnection
    {
        public string FQDN { get; set; }
    }
}

namespace Microsoft.VirtualManager.DB
{
    public enum VHDBusType { IDE, SCSI }
}

namespace Microsoft.VirtualManager.Remoting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Microsoft.VirtualManager.DB;
    using Microsoft.VirtualManager.Engine.ImageLibrary;

    public enum VHDFormatType { VHD, VHDX }
    public enum VHDType { DynamicallyExpanding, FixedSize, Differencing }
    public enum EthernetAddressType { Dynamic, Static }
    public enum VolumeType { None, System, Boot, BootAndSystem }
    public enum BootDevice { CD, IdeHardDrive, PxeBoot, Floppy }
    public enum NICType { Emulated, Synthetic }
    public enum VMSCSIControllerType { DefaultTypeNoType = 1, LsiLogic = 2, BusLogic = 3, ParaVirtualSCSI = 4, LsiLogicSAS = 5 }

    public class LibraryServer
    {
        public string FQDN { get; set; }
    }

    public class LogicalNetwork
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class UserRole
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public override string ToString() { return Name; }
    }

    public class OperatingSystem
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
    }

    public class HardwareCapabilityProfileInfo
    {
        public string Name { get; set; }
    }

    public class AccessControlData
    {
        public Microsoft.VirtualManager.Engine.UserOrGroup UserOrGroup { get; set; }
        public Guid RoleID { get; set; }
        public string RoleName { get; set; }
    }

    public class CustomPropertyValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class StandaloneVirtualHardDisk : LibObjectBase
    {
        public VHDType VHDType { get; set; }
        public VHDFormatType VHDFormatType { get; set; }
    }

    public interface IDriveBinding
    {
        VHDBusType BusType { get; }
        byte Bus { get; }
        byte Lun { get; }
    }

    public class VirtualSCSIAdapter
    {
        public byte Bus { get; set; }
        public byte ScsiID { get; set; }
        public bool Shared { get; set; }
        public VMSCSIControllerType ScsiControllerType { get; set; } = VMSCSIControllerType.DefaultTypeNoType;
    }

    public class VirtualDiskDrive : IDriveBinding
    {
        public VHDBusType BusType { get; set; }
        public byte Bus { get; set; }
        public byte Lun { get; set; }
        public bool PendingDiskAssociation { get; set; }
        public StandaloneVirtualHardDisk VirtualHardDisk { get; set; }
        public VolumeType VolumeType { get; set; }
    }

    public class VirtualDVDDrive : IDriveBinding
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public VHDBusType BusType { get; set; }
        public byte Bus { get; set; }
        public byte Lun { get; set; }
        public ISO ISO { get; set; }
        public bool ISOLinked { get; set; }
        public string HostDrive { get; set; }
    }

    public class VirtualFloppyDrive
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public VFD VirtualFloppyDisk { get; set; }
    }

    public class VirtualCOMPort
    {
        public int PortNumber { get; set; }
        public string NamedPipe { get; set; }
        public string TextFile { get; set; }
        public bool? WaitForModem { get; set; }
    }

    public class VirtualNetworkAdapter
    {
        public Guid ID { get; set; }
        public EthernetAddressType EthernetAddressType { get; set; }
        public string MACAddress { get; set; }
        public LogicalNetwork LogicalNetwork { get; set; }
        public NICType VirtualNetworkAdapterType { get; set; }
        public EthernetAddressType IPv4AddressType { get; set; }
        public EthernetAddressType IPv6AddressType { get; set; }
        public bool MACAddressesSpoofingEnabled { get; set; }
    }

    public class VMBase
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<VirtualDiskDrive> VirtualDiskDrives { get; set; } = new List<VirtualDiskDrive>();

        [XmlIgnore]
        public StandaloneVirtualHardDisk[] VirtualHardDisks
        {
            get { return VirtualDiskDrives.Where(d => d.VirtualHardDisk != null).Select(d => d.VirtualHardDisk).ToArray(); }
        }
    }

    public class VM : VMBase
    {
        public OperatingSystem OperatingSystem { get; set; }
        public HardwareCapabilityProfileInfo CapabilityProfile { get; set; }
        public List<VirtualSCSIAdapter> VirtualSCSIAdapters { get; set; } = new List<VirtualSCSIAdapter>();
        public List<VirtualNetworkAdapter> VirtualNetworkAdapters { get; set; } = new List<VirtualNetworkAdapter>();
        public List<VirtualDVDDrive> VirtualDVDDrives { get; set; } = new List<VirtualDVDDrive>();
        public List<VirtualCOMPort> VirtualCOMPorts { get; set; } = new List<VirtualCOMPort>();
        public VirtualFloppyDrive VirtualFloppyDrive { get; set; } = new VirtualFloppyDrive { ID = Guid.NewGuid(), Name = "Floppy Drive" };
        public byte CPUCount { get; set; } = 1;
        public uint CPUReserve { get; set; }
        public uint CPUMax { get; set; } = 100;
        public int CPURelativeWeight { get; set; } = 100;
        public string CPUType { get; set; } = "";
        public int ExpectedCPUUtilization { get; set; }
        public bool LimitCPUForMigration { get; set; }
        public bool LimitCPUFunctionality { get; set; }
        public int Memory { get; set; } = 512;
        public bool DynamicMemoryEnabled { get; set; }
        public int? DynamicMemoryMaximumMB { get; set; }
        public int MemoryAvailablePercentage { get; set; }
        public int? MemoryWeight { get; set; }
        public bool? VirtualVideoAdapterEnabled { get; set; }
        public int MonitorMaximumCount { get; set; }
        public string MonitorResolutionMaximum { get; set; } = "";
        public bool IsHighlyAvailable { get; set; }
        public bool NumLockEnabled { get; set; }
        public int DiskIO { get; set; }
        public int NetworkUtilization { get; set; }
        public BootDevice[] BootOrder { get; set; }
        public string Owner { get; set; } = "";
        public string OwnerSid { get; set; } = "";
        public UserRole UserRole { get; set; }
        public string CostCenter { get; set; } = "";
        public string Tag { get; set; }
        public int QuotaPoint { get; set; }
    }
}
