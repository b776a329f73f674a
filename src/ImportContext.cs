/*
 * Holds the lookup state for one OVF import: disk descriptions, file entries and network
 * definitions keyed by their OVF id or name, plus a map from object type and package id to
 * PackageMappingData that records which library object each package reference resolved to.
 * LocateLogicalNetwork and LocateFileResource check that map first, fall back to a lookup by name
 * or by family name and release, and store the result (found or not) back into the map. While
 * CurrentScope is set, each mapping that is added or read is tagged with the scope's name in its
 * UsageContext. File entries must be registered with ProcessFileReference before
 * LocateFileResource is asked for them.
 */
using System;
using System.Collections.Generic;

using Microsoft.VirtualManager.Utils;
using Microsoft.VirtualManager.Engine;
using Microsoft.VirtualManager.Engine.ImageLibrary;
using Microsoft.VirtualManager.Remoting;
using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;

namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    public class ImportContext
    {
        private Dictionary<String, VirtualDiskDesc_Type>   diskReferences    = new Dictionary<String, VirtualDiskDesc_Type>();
        private Dictionary<String, File_Type>              fileReferences    = new Dictionary<String, File_Type>();
        private Dictionary<String, NetworkSection_TypeNetwork> networkDefinitions = new Dictionary<String, NetworkSection_TypeNetwork>();
        private ITaskContext taskContext;
        private Dictionary<String, GlobalSetting> autocreatedGlobalSettings = new Dictionary<string, GlobalSetting>();
        /// <summary>
        /// Outer key is the object type and inner key is the PackageId, so the same package id can
        /// hold separate entries under different object types.
        /// </summary>
        private Dictionary<CarmineObjectType, Dictionary<string, PackageMappingData>> resourceMappings = new Dictionary<CarmineObjectType, Dictionary<string, PackageMappingData>>();
        /// <summary>
        /// Loaded on the first LocateLogicalNetwork call and reused by every later call.
        /// </summary>
        private List<LogicalNetwork> logicalNetworks;
        /// <summary>
        /// Copy of currentScope.Name, kept in step by the CurrentScope setter so mapping calls need
        /// not dereference the scope.
        /// </summary>
        private string currentScopeName;
        private LibObjectBase currentScope;

        internal delegate void MissingResourceHandler(string name, string familyName, string release);
        private const string nameFormat = "{0}_{1}";

        internal ImportContext(ITaskContext taskContext)
        {
            this.taskContext = taskContext;
        }

        /// <summary>
        /// Each entry goes through AddResourceMapping, so a repeated package id of the same type is
        /// merged into the stored entry rather than raising a duplicate-key error.
        /// </summary>
        internal void SetMappingData(IList<PackageMappingData> mappingData)
        {
            foreach (PackageMappingData entry in mappingData)
                AddResourceMapping(entry);
        }

        internal void AddResourceMapping(string name, CarmineObjectType objectType, Guid? objectId)
        {
            // The single name is passed for all three string arguments of PackageMappingData.
            AddResourceMapping(new PackageMappingData(name, name, name, objectType, objectId));
        }

        internal void AddResourceMapping(string id, string name, string familyName, string release, string resourceURI, CarmineObjectType objectType, Guid? objectId)
        {
            AddResourceMapping(new PackagePhysicalObjectMappingData(id, name, name, familyName, release, resourceURI, objectType, objectId));
        }

        internal void AddResourceMapping(PackageMappingData mappingData)
        {
            Dictionary<string,PackageMappingData> dict;
            
            // Creates the inner dictionary for a type the first time that type is seen.
            if (!resourceMappings.TryGetValue(mappingData.Type, out dict))
            {
                dict = new Dictionary<string, PackageMappingData>();
                resourceMappings[mappingData.Type] = dict;
            }

            //Collect information about the current usage context.
            if (CurrentScope != null)
                mappingData.UsageContext.Add(currentScopeName);

            // For an id already present, the new data is passed to the stored entry's Update and
            // the stored instance stays in the dictionary.
            PackageMappingData existingMappingData;
            if (dict.TryGetValue(mappingData.PackageId, out existingMappingData))
                existingMappingData.Update(mappingData);
            else
                dict.Add(mappingData.PackageId, mappingData);
        }

        /// <summary>
        /// Returns null both when nothing is recorded and when the recorded id is null;
        /// removeReference is true only when a stored entry asks for its reference to be dropped.
        /// Every hit also adds the current scope name to that entry's UsageContext.
        /// </summary>
        internal Guid? GetResourceMapping(string id, CarmineObjectType objectType, out bool removeReference)
        {
            Guid? idx = null;
            removeReference = false;
            Dictionary<string, PackageMappingData> dict;
            if (resourceMappings.TryGetValue(objectType, out dict))
            {
                PackageMappingData mappingData = null;
                if (dict.TryGetValue(id, out mappingData))
                {
                    idx = mappingData.ReferencedObjectId;
                    removeReference = mappingData.RemoveReferencedObjectId;

                    //Collect information about the current usage context.
                    if (currentScopeName != null)
                        mappingData.UsageContext.Add(currentScopeName);
                }
            }
            return idx;
        }

        /// <summary>
        /// Flattens the entries of every object type into one new list; changing the list does not
        /// change the stored maps.
        /// </summary>
        internal List<PackageMappingData> GetAllMappings()
        {
            List<PackageMappingData> mappingData = new List<PackageMappingData>();
            
            foreach (KeyValuePair<CarmineObjectType, Dictionary<string, PackageMappingData>> entry in resourceMappings)
                mappingData.AddRange(entry.Value.Values);

            return mappingData;
        }

        /// <summary>
        /// Setting null stops scope names from being added to UsageContext.
        /// </summary>
        internal LibObjectBase CurrentScope
        {
            get { return currentScope; }
            set 
            { 
                currentScope = value;
                currentScopeName = ((currentScope != null) ? currentScope.Name : null);
            }
        }

        internal void ProcessDiskReference(VirtualDiskDesc_Type diskDescription)
        {
            Helper.AddElementToDictionary(diskDescription, diskDescription.diskId, diskReferences, OvfConstants.DiskIdAttribute);
        }

        internal VirtualDiskDesc_Type GetDiskDescription(string ovfDiskId)
        {
            VirtualDiskDesc_Type diskDesc;
            // An unknown disk id yields null rather than an exception.
            diskReferences.TryGetValue(ovfDiskId, out diskDesc);
            return diskDesc;
        }

        internal void ProcessFileReference(File_Type file)
        {
            Helper.AddElementToDictionary(file, file.id, fileReferences, OvfConstants.IdAttribute);
        }

        /// <summary>
        /// obj must not be null, since its ID is read before the check.
        /// </summary>
        internal LibObjectBase GetObjectIfAccessible(LibObjectBase obj)
        {
            return IsAccessible(obj.ID, obj.ObjectType) ? obj : null;
        }

        internal Guid? GetIdIfAccessible(CarmineObjectData data, CarmineObjectType type)
        {
            // Null data yields null instead of throwing.
            return ((data != null && IsAccessible(data.ID, type)) ? (Guid?)data.ID : null);
        }
        
        internal bool IsAccessible(Guid id, CarmineObjectType type)
        {
            return taskContext.ConnectionProperties.IsAccessible(id, type);
        }

        internal LogicalNetwork LocateLogicalNetwork(string networkName)
        {
            LogicalNetwork network = null;

            // The list is fetched once with the network name of the first call; later calls search
            // that same list whatever name they pass.
            if (logicalNetworks == null)
                logicalNetworks = PowershellCommandletExecutor.GetAllLogicalNetworks(networkName);
            
            bool removeReference;
            
            
            //Find Logical Network that matches the name or ID, if we know the value. 
            Guid? id = GetResourceMapping(networkName, CarmineObjectType.LogicalNetwork, out removeReference);
            
            // A mapped id is matched by ID only. With no id and a removal flag, the result stays
            // null and no name search runs. Otherwise the name is matched case-insensitively and
            // the outcome is recorded: for "Corp" with a library network "CORP" of ID g, the
            // mapping Corp→g is stored, so the next call resolves by ID.
            if (id != null)
                network = logicalNetworks.Find(ln => ln.ID == id.Value);
            else if (!removeReference)
            {
                //Try to find the network object by name.  This is only valid for stuff that the admin knows about and choose to name.
                network = logicalNetworks.Find(ln => ln.Name.Equals(networkName, StringComparison.InvariantCultureIgnoreCase));
                AddResourceMapping(networkName, CarmineObjectType.LogicalNetwork, (network == null) ? (Guid?)null : network.ID);
            }

            return network;
        }

        internal LibObjectBase LocateFileResourceByOvfReference(string fileReference, CarmineObjectType type, MissingResourceHandler missingResourceHandler)
        {
            LibObjectBase resource = null;

            // References without the prefix return null and never reach the missing-resource
            // handler.
            if (fileReference.StartsWith(OvfConstants.OvfFileReferencePrefix))
            {
                // Strips the prefix and surrounding whitespace to get the key used in
                // fileReferences.
                string fileId = fileReference.Substring(OvfConstants.OvfFileReferencePrefix.Length).Trim();
                resource = LocateFileResource(fileId, type, missingResourceHandler);
            }

            return resource;
        }

        internal LibObjectBase LocateFileResource(string ovfFileId, CarmineObjectType type, MissingResourceHandler missingResourceHandler)
        {
            LibObjectBase resource = null;
            // An id never registered through ProcessFileReference throws instead of being reported
            // as missing.
            if (fileReferences.ContainsKey(ovfFileId))
            {
                string resourceFamilyName = null;
                string resourceName = null;
                string resourceRelease = string.Empty;
                string resourceURI = null;
                bool resourceNotFound = false;

                File_Type file = fileReferences[ovfFileId];
                // If any of these three attribute reads fails, the resource counts as not found
                // and no mapping is recorded.
                if (Helper.TryGetAnyAttributeValue(file.AnyAttr, "resourceName", out resourceName, 1, 64) &&
                    Helper.TryGetAnyAttributeValue(file.AnyAttr, "resourceFamilyName", out resourceFamilyName, 0, 128) &&
                    Helper.TryGetAnyAttributeValue(file.AnyAttr, "resourceRelease", out resourceRelease, 0, 128))
                {

                    // resourceURI is optional; whether it was read is ignored and it is only
                    // stored in the mapping.
                    Helper.TryGetAnyAttributeValue(file.AnyAttr, "resourceURI", out resourceURI);

                    try
                    {
                        bool removeReference;
                        Guid? resourceId = GetResourceMapping(ovfFileId, type, out removeReference);

                        if (resourceId != null)  //Found reference
                        {
                            resource = LibraryUtils.GetLibObject(resourceId.Value, type, taskContext.TaskID, CarmineObjectLockType.None);
                        }
                        else if (removeReference == false) // try to lookup by name.
                        {
                            // Family name and release are preferred when either is non-empty;
                            // otherwise the lookup uses the resource name together with the file's
                            // declared size.
                            if (!string.IsNullOrEmpty(resourceFamilyName) || !string.IsNullOrEmpty(resourceRelease))
                                resource = ItemBase.GetAccessibleObjectByFamilyNameAndRelease(type, resourceFamilyName, resourceRelease, CarmineObjectLockType.None, taskContext.TaskID, taskContext.ConnectionProperties);
                            else
                                resource = ItemBase.GetAccessibleObjectByNameAndSize(type, resourceName, (long)file.size, CarmineObjectLockType.None, taskContext.TaskID, taskContext.ConnectionProperties);
                            
                             // Stores the outcome, a null id included, under the OVF file id and
                             // type so later lookups consult the map first.
                             AddResourceMapping(ovfFileId, resourceName, resourceFamilyName, resourceRelease, resourceURI, type, (resource == null) ? (Guid?)null : resource.ID);
                             resourceNotFound = resource == null;
                        }

                        // An entry flagged for removal counts as missing even though no lookup
                        // ran.
                        resourceNotFound |= removeReference;
                    }
                    catch (ObjectNotFoundException)
                    {
                        // A lookup that throws ObjectNotFoundException is treated as missing and
                        // recorded with a null id.
                        resourceNotFound = true;
                        AddResourceMapping(ovfFileId, resourceName, resourceFamilyName, resourceRelease, resourceURI, type, null);
                    }
                }
                else 
                    resourceNotFound = true;

                // The handler gets the resource name, or the OVF file id when the name is empty,
                // with the family name and release as read.
                if (resourceNotFound && missingResourceHandler != null)
                    missingResourceHandler(string.IsNullOrEmpty(resourceName) ? file.id : resourceName, resourceFamilyName, resourceRelease);
            }
            else
                throw new Exception("Missing reference file");

            return resource;
        }

        internal LibObjectBase LocateFileResource(RASD_Type rasd, CarmineObjectType type, MissingResourceHandler missingResourceHandler)
        {
            LibObjectBase resource = null;
            // Only the first HostResource entry is resolved; an absent or empty array yields null.
            if (rasd.HostResource != null && rasd.HostResource.Length > 0)
                resource = LocateFileResourceByOvfReference(rasd.HostResource[0].Value, type, missingResourceHandler);
            return resource;
        }

        internal void ProcessNetworkDefinition(NetworkSection_TypeNetwork network)
        {
            // Networks are keyed by their OVF name attribute.
            Helper.AddElementToDictionary(network, network.name, networkDefinitions, OvfConstants.NameAttribute);
        }
    }
}
