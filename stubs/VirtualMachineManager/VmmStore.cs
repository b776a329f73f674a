// Stand-in for the VMM server's database: VMs, library objects (VHD, ISO, VFD), logical networks and
// user roles in one XML file in the install folder (bin/ of the folder it was built in), read at each call and written after each change,
// so that several sessions see one VMM. Job groups hold the parts of a VM until New-SCVirtualMachine.
namespace Microsoft.VirtualManager.Engine
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Serialization;
    using Microsoft.VirtualManager.Engine.ImageLibrary;
    using Microsoft.VirtualManager.Remoting;
    using Microsoft.VirtualManager.Utils;

    [XmlRoot("VirtualMachineManager")]
    public class VmmStore
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(VmmStore));
        private static readonly Dictionary<Guid, VM> JobGroups = new Dictionary<Guid, VM>();

        public List<VM> VMs { get; set; } = new List<VM>();
        public List<LibObjectBase> LibraryObjects { get; set; } = new List<LibObjectBase>();
        public List<LogicalNetwork> LogicalNetworks { get; set; } = new List<LogicalNetwork>();
        public List<UserRole> UserRoles { get; set; } = new List<UserRole>();

        public static string FilePath
        {
            get
            {
                string installPath = typeof(VmmStore).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "InstallPath").Value;
                return Path.Combine(installPath, "bin", "VirtualMachineManager.xml");
            }
        }

        public static VmmStore Load()
        {
            if (!File.Exists(FilePath))
            {
                return new VmmStore();
            }
            using (FileStream stream = File.OpenRead(FilePath))
            {
                return (VmmStore)Serializer.Deserialize(stream);
            }
        }

        public void Save()
        {
            string written = FilePath + ".new";
            using (FileStream stream = File.Create(written))
            {
                Serializer.Serialize(stream, this);
            }
            File.Move(written, FilePath, true);
        }

        public LibObjectBase FindLibraryObject(Guid id, CarmineObjectType type)
        {
            return LibraryObjects.FirstOrDefault(o => o.ID == id && o.ObjectType == type);
        }

        /// <summary>The VM that the New-SC* and Set-SC* cmdlets of one job group build up.</summary>
        public static VM JobGroup(Guid jobGroup)
        {
            lock (JobGroups)
            {
                VM vm;
                if (!JobGroups.TryGetValue(jobGroup, out vm))
                {
                    vm = new VM();
                    JobGroups.Add(jobGroup, vm);
                }
                return vm;
            }
        }

        public static void EndJobGroup(Guid jobGroup)
        {
            lock (JobGroups)
            {
                JobGroups.Remove(jobGroup);
            }
        }
    }
}
