// Stand-in for the VMM engine's data classes, task context and image library. Library lookups read
// the stand-in's store (VmmStore), which the stand-in's cmdlets write.
namespace Microsoft.VirtualManager.Engine
{
    using System;
    using System.Collections.Generic;
    using System.Security.Principal;
    using Microsoft.VirtualManager.Utils;

    public enum VHDBusType { Ide, Scsi }

    public class NIC { }

    public class GlobalSetting { }

    public class CarmineObjectData
    {
        public Guid ID { get; set; }
    }

    public class SharableLibObject
    {
        public string Name { get; set; }
    }

    public class TemplateData : CarmineObjectData
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string CostCenter { get; set; }
        public string Tag { get; set; }
        public uint QuotaPoint { get; set; }
    }

    public class UserRoleData : CarmineObjectData
    {
        public string Name { get; set; }
    }

    public class UserOrGroup
    {
        public string Name { get; set; }
        public string Sid { get; set; }

        public static UserOrGroup CreateFromSid(string sid)
        {
            return CreateFromSid(new SecurityIdentifier(sid));
        }

        public static UserOrGroup CreateFromSid(SecurityIdentifier sid)
        {
            string name;
            LibObjectWithOwnerData.TryConvertSidToString(sid.Value, out name);
            return new UserOrGroup { Name = name, Sid = sid.Value };
        }
    }

    public class LibObjectWithOwnerData
    {
        public static bool TryConvertSidToString(string sid, out string accountName)
        {
            try
            {
                accountName = new SecurityIdentifier(sid).Translate(typeof(NTAccount)).Value;
                return true;
            }
            catch (Exception e) when (e is IdentityNotMappedException || e is SystemException)
            {
                accountName = null;
                return false;
            }
        }
    }

    public class PackageMappingData
    {
        public PackageMappingData(string packageId, string name, string displayName, CarmineObjectType type, Guid? referencedObjectId)
        {
            PackageId = packageId;
            Name = name;
            Type = type;
            ReferencedObjectId = referencedObjectId;
            UsageContext = new List<string>();
        }

        public string PackageId { get; private set; }
        public string Name { get; private set; }
        public CarmineObjectType Type { get; private set; }
        public Guid? ReferencedObjectId { get; set; }
        public bool RemoveReferencedObjectId { get; set; }
        public List<string> UsageContext { get; private set; }

        public void Update(PackageMappingData other)
        {
            ReferencedObjectId = other.ReferencedObjectId;
            UsageContext.AddRange(other.UsageContext);
        }
    }

    public class PackagePhysicalObjectMappingData : PackageMappingData
    {
        public PackagePhysicalObjectMappingData(string packageId, string name, string displayName, string familyName, string release, string resourceURI, CarmineObjectType type, Guid? referencedObjectId)
            : base(packageId, name, displayName, type, referencedObjectId)
        {
        }
    }

    public interface ITaskContext
    {
        Guid TaskID { get; }
        ConnectionProperties ConnectionProperties { get; }
    }

    public class ConnectionProperties
    {
        public bool IsAccessible(Guid id, CarmineObjectType type)
        {
            return VmmStore.Load().FindLibraryObject(id, type) != null;
        }
    }

    public class TaskContext : ITaskContext
    {
        private readonly Guid taskId = Guid.NewGuid();
        private readonly ConnectionProperties connectionProperties = new ConnectionProperties();

        public Guid TaskID { get { return taskId; } }
        public ConnectionProperties ConnectionProperties { get { return connectionProperties; } }
    }
}

namespace Microsoft.VirtualManager.Engine.ImageLibrary
{
    using System;
    using System.Linq;
    using System.Xml.Serialization;
    using Microsoft.VirtualManager.Engine;
    using Microsoft.VirtualManager.Remoting;
    using Microsoft.VirtualManager.Utils;

    [XmlInclude(typeof(ISO)), XmlInclude(typeof(VFD)), XmlInclude(typeof(StandaloneVirtualHardDisk))]
    public class LibObjectBase
    {
        public Guid ID { get; set; }
        public string Name { get; set; }
        public CarmineObjectType ObjectType { get; set; }
        public string FamilyName { get; set; } = "";
        public string Release { get; set; } = "";
        public long Size { get; set; }
        public string Location { get; set; }

        public override string ToString() { return Name; }
    }

    public class ISO : LibObjectBase { }

    public class VFD : LibObjectBase { }

    public static class LibraryUtils
    {
        public static LibObjectBase GetLibObject(Guid id, CarmineObjectType type, Guid taskId, CarmineObjectLockType lockType)
        {
            LibObjectBase obj = VmmStore.Load().FindLibraryObject(id, type);
            if (obj == null)
            {
                throw new ObjectNotFoundException("Library object " + id + " not found.");
            }
            return obj;
        }
    }

    public static class ItemBase
    {
        public static LibObjectBase GetAccessibleObjectByFamilyNameAndRelease(CarmineObjectType type, string familyName, string release, CarmineObjectLockType lockType, Guid taskId, ConnectionProperties connectionProperties)
        {
            return VmmStore.Load().LibraryObjects.FirstOrDefault(o => o.ObjectType == type && o.FamilyName == (familyName ?? "") && o.Release == (release ?? "")
                && connectionProperties.IsAccessible(o.ID, type));
        }

        public static LibObjectBase GetAccessibleObjectByNameAndSize(CarmineObjectType type, string name, long size, CarmineObjectLockType lockType, Guid taskId, ConnectionProperties connectionProperties)
        {
            return VmmStore.Load().LibraryObjects.FirstOrDefault(o => o.ObjectType == type && o.Name == name && o.Size == size
                && connectionProperties.IsAccessible(o.ID, type));
        }
    }
}
