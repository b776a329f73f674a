/*
 * Builds a VirtualMachineDetail and an access control list from a deserialized OVF envelope.
 * ProcessEnvelope first registers every file reference with the shared ImportContext, then passes
 * a single virtual system to ProcessVm, which copies the name, description and custom attributes
 * and walks the sections in order. ProcessHardware dispatches each RASD entry by resource type:
 * processor, memory, video, network, floppy and serial entries fill the vm fields right away,
 * while controllers and drives are collected into maps and joined at the end by
 * ProcessDisksAndAdapters. Every handler appends to lists on the public vm field, which the
 * constructor creates, so that field is the result. Drive and floppy handlers resolve files
 * through importContext, so file references must be registered before hardware is processed.
 */
using System;
using System.Collections.Generic;
using Microsoft.VirtualManager.Engine;
using Microsoft.VirtualManager.Engine.ImageLibrary;
using Microsoft.VirtualManager.Remoting;
using Microsoft.VirtualManager.Utils;
using System.Security.Principal;

namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    /// <summary>
    /// Each instance holds the result of one import in vm and accessControlList, and the handlers
    /// only append to them, so an instance should be used for a single envelope.
    /// </summary>
    public class Xsd2VirtualMachine
    {
        #region Instance Variables

        /// <summary>
        /// Result of the import; its child lists are created in the constructor so every handler
        /// can append without a null check.
        /// </summary>
        public VirtualMachineDetail vm;
        private Dictionary<string, NIC> networkAdapters;
        /// <summary>
        /// The same context object is handed to importContext in the constructor, so TaskID and the
        /// import context share one task identity.
        /// </summary>
        private ITaskContext taskContext = new TaskContext();
        private VirtualizationPlatform virtualizationPlatform;

        /// <summary>
        /// Collects the envelope's file references and later resolves floppy and DVD RASD entries
        /// to library objects such as VFD and ISO.
        /// </summary>
        private ImportContext importContext;

        /// <summary>
        /// Gets or Sets a value indicating whether to import private settings.
        /// </summary>
        public bool ImportPrivateSettings { get; set; }

        /// <summary>
        /// Reads through to the shared task context rather than storing its own copy of the ID.
        /// </summary>
        private Guid TaskID
        {
            get
            {
                return taskContext.TaskID;
            }
        }

        #endregion Instance Variables

        #region Public Methods

        /// <summary>
        /// Filled only by ProcessGrantedToSection, one entry per validated user, in input order and
        /// without removing duplicates.
        /// </summary>
        private List<AccessControlData> accessControlList = new List<AccessControlData>();

        /// <summary>
        /// importContext is built from the same taskContext created by the field initializer, and
        /// the vm lists are created here because later handlers call Add on them directly.
        /// </summary>
        public Xsd2VirtualMachine()
        {
            importContext = new ImportContext(taskContext);
            this.vm = new VirtualMachineDetail();

            this.vm.nics = new List<NICDetail>();
            this.vm.scsiAdapters = new List<SCSCIAdapterDetail>();
            this.vm.virtualDiskDrives = new List<VirtualDiskDriveDetail>();
            this.vm.dvdDrives = new List<DVDDriveDetail>();
            this.vm.floppyDrives = new List<FloppyDriveDetail>();
            this.vm.comPorts = new List<COMPortDetail>();
        }

        /// <summary>
        /// Gets the access control list.
        /// </summary>
        /// <returns>The access control list.</returns>
        public IList<AccessControlData> GetAccessControlList()
        {
            // Returns the live list instance, so entries added later are visible to the caller and
            // changes made by the caller affect this object.
            return this.accessControlList;
        }

        /// <summary>
        /// Processes the Envelope.
        /// </summary>
        /// <param name="envelope">The Envelope.</param>
        public void ProcessEnvelope(Xsd.EnvelopeType envelope)
        {
            // The return value of the lookup is ignored; the emptiness test below alone decides
            // whether a version string is parsed.
            string ovfVersion; Xsd.Helper.TryGetAnyAttributeValue(envelope.AnyAttr, "schemaVersion", out ovfVersion);
            float version = 0;
            if (string.IsNullOrEmpty(ovfVersion) == false)
            {
                // Parsing uses the invariant culture, so a value such as "1.0" reads as 1.0 on any
                // machine locale; if parsing fails TryParse leaves version at 0.
                float.TryParse(ovfVersion, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version);
            }

            // A null References array is replaced with an empty one, so the loop simply does
            // nothing; files are registered before ProcessVm because drive handlers later look
            // them up through importContext.
            foreach (Xsd.File_Type file in envelope.References ?? new Xsd.File_Type[0])
            {
                importContext.ProcessFileReference(file);
            }

            // A collection of virtual systems is rejected outright; an Item of any other type,
            // including null, matches neither branch and is skipped without error.
            if (envelope.Item is Xsd.VirtualSystemCollection_Type)
            {
                throw new System.Exception("Import of Service Templates or appliances is not supported.");
            }
            else if (envelope.Item is Xsd.VirtualSystem_Type)
            {
                this.ProcessVm(envelope.Item as Xsd.VirtualSystem_Type);
            }
        }

        /// <summary>
        /// Processes the grnted to section.
        /// </summary>
        /// <param name="sharableObject">The sharable object.</param>
        /// <param name="grantedToSection">The grnted to section.</param>
        private void ProcessGrantedToSection(SharableLibObject sharableObject, Xsd.GrantedToSectionType grantedToSection)
        {
            // A null UserOrGroup array adds nothing to the list.
            if (grantedToSection.UserOrGroup != null)
            {
                UserOrGroup userOrGroup;
                UserRoleData userRoleData;
                AccessControlData accessControlData;
                foreach (Xsd.UserOrGroupType userOrGroupType in grantedToSection.UserOrGroup)
                {
                    // ValidateUser throws on a user or role that cannot be resolved, so the loop
                    // stops at the first bad entry; an entry with neither SID nor name returns
                    // false and is skipped.
                    if (this.ValidateUser(sharableObject.Name, userOrGroupType.UserName, userOrGroupType.UserSID, userOrGroupType.UserRole, out userOrGroup, out userRoleData))
                    {
                        accessControlData = new AccessControlData();
                        accessControlData.UserOrGroup = userOrGroup;
                        // The role ID and name are copied from the UserRoleData that ValidateUser
                        // built from the first role matching the given name.
                        accessControlData.RoleID = userRoleData.ID;
                        accessControlData.RoleName = userRoleData.Name;
                        this.accessControlList.Add(accessControlData);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the user.
        /// </summary>
        /// <param name="objectName">Name of the object.</param>
        /// <param name="xsdUser">The XSD user.</param>
        /// <param name="xsdUserSid">The XSD user sid.</param>
        /// <param name="xsdUserRole">The XSD user role.</param>
        /// <param name="user">The user.</param>
        /// <param name="userRole">The user role.</param>
        /// <returns></returns>
        private bool ValidateUser(string objectName, string xsdUser, string xsdUserSid, string xsdUserRole, out UserOrGroup user, out UserRoleData userRole)
        {
            // Both out values start as null, and result stays false unless a user identity is
            // resolved from the SID or the name.
            bool result = false;
            user = null;
            userRole = null;

            // A SID takes precedence: when it is present, the user name is only checked against it
            // and is never resolved on its own.
            if (false == String.IsNullOrEmpty(xsdUserSid))
            {
                string accountName;

                if (LibObjectWithOwnerData.TryConvertSidToString(xsdUserSid, out accountName))
                {
                    // The name must match the account the SID resolves to exactly; for example, a
                    // SID resolving to "D\a" together with a name "D\b" throws, while an empty
                    // name is accepted.
                    if (!String.IsNullOrEmpty(xsdUser) && accountName != xsdUser)
                    {
                        throw new System.Exception("Invalid user");
                    }
                    else
                    {
                        // The user is built from the SID string, not from the resolved account
                        // name.
                        user = UserOrGroup.CreateFromSid(xsdUserSid);
                        result = true;
                    }
                }
                else
                {
                    // A SID that cannot be converted to an account name aborts the whole import
                    // instead of skipping the entry.
                    throw new System.Exception("UserID does not exist");
                }
            }
            else if (false == String.IsNullOrEmpty(xsdUser))
            {
                SecurityIdentifier securityIdentifier;

                // Used only when no SID is given; the name is trimmed first so surrounding spaces
                // in the package do not defeat the account lookup.
                if (AccountHelper.TryGetSecurityIdentifier(new NTAccount(xsdUser.Trim()), out securityIdentifier))
                {
                    user = UserOrGroup.CreateFromSid(securityIdentifier);
                    result = true;
                }
                else
                {
                    throw new System.Exception("InvalidUserNameInTemplatePackage");
                }
            }

            // The role lookup runs whether or not a user was resolved, and the role has no effect
            // on the returned value.
            if (!String.IsNullOrEmpty(xsdUserRole))
            {

                // If several roles share the name, only the first one returned is used.
                List<UserRole> userRoles = PowershellCommandletExecutor.GetUserRoleByName(xsdUserRole);
                if (userRoles.Count == 0)
                {
                    // A named role that does not exist aborts the import rather than leaving
                    // userRole null.
                    throw new System.Exception("UserRole does not exist");
                }
                userRole = new UserRoleData();
                userRole.ID = userRoles[0].ID;
                userRole.Name = userRoles[0].Name;

            }

            // True means user was set; userRole is set only when a role name was supplied.
            return result;
        }

        /// <summary>
        /// Processes the vm.
        /// </summary>
        /// <param name="vm">The vm.</param>
        public void ProcessVm(Xsd.VirtualSystem_Type vm)
        {
            // TemplateData is used as staging for validation; its fields are copied onto vm below,
            // and the generated ID is not among them.
            TemplateData newTemplateData = new TemplateData();
            newTemplateData.ID = Guid.NewGuid();
            // Name must be present and between 1 and 256 characters before the invalid-character
            // check runs.
            Xsd.Helper.ValidateElementNotNull(vm.Name, "Name");
            Xsd.Helper.ValidateLength(vm.Name.Value, "Name", 1, 256);
            // The null test guards IsInvalidVmName against a name element whose value is null.
            if ((vm.Name.Value != null) && VSHelper.IsInvalidVmName(vm.Name.Value))
            {
                throw new System.Exception("Virtual Machine Config Name has Invalid Character.");
            }

            newTemplateData.Name = vm.Name.Value;
            string costCenter;
            // costCenter and tag are optional attributes; 0 and 256 are passed as bounds, matching
            // the length limit used for Name.
            if (Xsd.Helper.TryGetAnyAttributeValue(vm.AnyAttr, "costCenter", out costCenter, 0, 256))
            {
                newTemplateData.CostCenter = costCenter;
            }

            string tag;
            if (Xsd.Helper.TryGetAnyAttributeValue(vm.AnyAttr, "tag", out tag, 0, 256))
            {
                newTemplateData.Tag = tag;
            }

            string quotaPoints;
            if (Xsd.Helper.TryGetAnyAttributeValue(vm.AnyAttr, "quotaPoints", out quotaPoints))
            {
                // quotaPoints is converted to an unsigned integer with 0 and 10000 as its bounds.
                newTemplateData.QuotaPoint = Xsd.Helper.ConvertElement<uint>(quotaPoints, "quotaPoints", 0, 10000);
            }

            if (vm.Info != null)
            {
                // Info is optional, but when present its text is limited to 2048 characters.
                Xsd.Helper.ValidateLength(vm.Info.Value, "Info", 0, 2048);
                newTemplateData.Description = vm.Info.Value;
            }

            // Values are copied onto vm only after all checks above pass, so a rejected name or
            // attribute leaves vm untouched.
            this.vm.Name = newTemplateData.Name;
            this.vm.Description = newTemplateData.Description;
            this.vm.CostCenter = newTemplateData.CostCenter;
            this.vm.Tag = newTemplateData.Tag;
            this.vm.QuotaPoint = newTemplateData.QuotaPoint;

            // Each call starts a fresh adapter map.
            this.networkAdapters = new Dictionary<string, NIC>();

            // Sections are handled in document order, so a Eula section that follows the hardware
            // section throws after vm has already been partly filled; section types not listed
            // here are ignored.
            foreach (Xsd.Section_Type sectionType in vm.Items)
            {
                if (sectionType is Xsd.EulaSection_Type)
                {
                    throw new System.Exception("Import of templates with Eula is not supported.");
                }
                else if (sectionType is Xsd.VirtualHardwareSection_Type)
                {
                    this.ProcessHardware(sectionType as Xsd.VirtualHardwareSection_Type);
                }
                else if (sectionType is Xsd.CapabilityProfileSection_Type)
                {
                    this.ProcessCapabilityProfileSection(sectionType as Xsd.CapabilityProfileSection_Type);
                }
            }
        }

        /// <summary>
        /// Only the presence of a capability profile is checked; its contents are never read.
        /// </summary>
        private void ProcessCapabilityProfileSection(Xsd.CapabilityProfileSection_Type capabilityProfileSection)
        {
            if (capabilityProfileSection.CapabilityProfile != null)
            {
                // Whatever profile the package names, a fixed profile name is stored.
                vm.CapabilityProfile = "Hyper-V";
            }
        }

        /// <summary>
        /// Processes the hardware.
        /// </summary>
        /// <param name="hardware">The hardware.</param>
        public void ProcessHardware(Xsd.VirtualHardwareSection_Type hardware)
        {
            // System and VirtualSystemType are required; the type is lower-cased before the
            // lookup, so the check does not depend on the case used in the package.
            Xsd.Helper.ValidateElementNotNull(hardware.System, "System");
            Xsd.Helper.ValidateElementNotNull(hardware.System.VirtualSystemType, "VirtualSystemType");
            // Check for supported virtual system types
            if (!OvfConstants.VirtualSystemTypeList.Contains(hardware.System.VirtualSystemType.Value.ToLower()))
            {
                throw new System.Exception("UnknownVirtualSystemType");
            }

            bool isHA;
            // Each optional extension element below changes vm only when it is present, so an
            // absent element leaves the existing vm value unchanged.
            if (Xsd.Helper.TryGetAnyElement(hardware.Any, "HighlyAvailable", out isHA))
            {
                vm.IsHighlyAvailable = isHA;
            }

            string bootOrderStr;
            if (Xsd.Helper.TryGetAnyElement(hardware.Any, "BootOrder", out bootOrderStr))
            {
                // The boot order text is converted into an array of BootDevice values by the
                // helper.
                vm.BootOrder = Xsd.Helper.ConvertElementArray<BootDevice>(bootOrderStr, "BootOrder");
            }

            bool numLockEnabled;
            if (Xsd.Helper.TryGetAnyElement(hardware.Any, "NumLockEnabled", out numLockEnabled))
            {
                vm.NumLockEnabled = numLockEnabled;
            }

            int diskIo;
            if (Xsd.Helper.TryGetAnyElement(hardware.Any, "DiskIO", out diskIo))
            {
                // DiskIO must lie between 0 and 100000 and NetworkUtilization between 0 and
                // 1024000 before they are stored.
                Xsd.Helper.ValidateElement<int>(diskIo, "DiskIO", 0, 100000);
                vm.DiskIO = diskIo;
            }

            int networkUtilization;
            if (Xsd.Helper.TryGetAnyElement(hardware.Any, "NetworkUtilization", out networkUtilization))
            {
                Xsd.Helper.ValidateElement<int>(networkUtilization, "NetworkUtilization", 0, 1024000);
                vm.NetworkUtilization = networkUtilization;
            }

            // IDE and SCSI controllers are keyed by InstanceID, and controllerToDrive maps a
            // parent controller ID to a map from drive address to drive RASD.
            Dictionary<string, Xsd.RASD_Type> ideControllers = new Dictionary<string, Xsd.RASD_Type>();
            Dictionary<string, Xsd.RASD_Type> scsiControllers = new Dictionary<string, Xsd.RASD_Type>();
            // Drives are only collected here and turned into vm entries after the loop, so a drive
            // listed before its controller is still attached to it.
            Dictionary<string, Dictionary<byte, Xsd.RASD_Type>> controllerToDrive = new Dictionary<string, Dictionary<byte, Xsd.RASD_Type>>();

            CimVirtualizationResourceType resourceType;
            // Iterate through all of the resoures to fill out the VM Hardware table.
            foreach (Xsd.RASD_Type vmResource in hardware.Item)
            {
                Xsd.Helper.ValidateElementNotNull(vmResource.ResourceType, "ResourceType");
                // The resource type is read as an integer and cast to the enum, so any number not
                // handled below falls through to the default case.
                resourceType = (CimVirtualizationResourceType)Xsd.Helper.ConvertElement<int>(vmResource.ResourceType.Value, "ResourceType");

                switch (resourceType)
                {
                    case CimVirtualizationResourceType.Other:
                        break;

                    case CimVirtualizationResourceType.Processor:
                        this.ProcessProcessor(vmResource);
                        break;

                    case CimVirtualizationResourceType.Memory:
                        this.ProcessMemory(vmResource);
                        break;

                    case CimVirtualizationResourceType.VideoAdapter:
                        this.ProcessVideoAdapter(vmResource);
                        break;

                    case CimVirtualizationResourceType.IdeController:
                        // Dictionary.Add throws on a duplicate InstanceID, so two controllers with
                        // the same ID stop the import.
                        ideControllers.Add(vmResource.InstanceID.Value, vmResource);
                        break;

                    case CimVirtualizationResourceType.ScsiController:
                        scsiControllers.Add(vmResource.InstanceID.Value, vmResource);
                        break;

                    case CimVirtualizationResourceType.NetworkAdapter:
                        this.ProcessNetworkAdapter(vmResource);
                        break;

                    case CimVirtualizationResourceType.FloppyDrive:
                        this.ProcessFloppyDrive(vmResource);
                        break;

                    case CimVirtualizationResourceType.CDDrive:
                    case CimVirtualizationResourceType.DvdDrive:
                        // CD and DVD drives share the same mapping step; AddDvd is called for them
                        // later, and only when their parent is an IDE controller.
                        this.AddControllerToDriveMapping(vmResource, controllerToDrive);
                        break;

                    case CimVirtualizationResourceType.DiskDrive:
                    case CimVirtualizationResourceType.DiskImage:
                        // Disk drives and disk images are mapped the same way and become disks on
                        // either an IDE or a SCSI controller.
                        this.AddControllerToDriveMapping(vmResource, controllerToDrive);
                        break;

                    case CimVirtualizationResourceType.SerialPort:
                        this.ProcessComPort(vmResource);
                        break;

                    default:
                        // Unsupported resource types are logged to the console and skipped rather
                        // than failing the import.
                        Console.WriteLine("The resourceType=" + (int)resourceType + " will not be imported as part of VM.");
                        break;
                }
            }

            //In old version of OVF Produced by VHD Library, they don't look for controllers, they just add 90, 91 as IDE and 92 as SCSI controller by default.
            if (ideControllers.Count == 0 && scsiControllers.Count == 0)
            {
                // When no controllers were declared, controllers are created for the fixed parent
                // IDs that AddControllerToDriveMapping assigns; i numbers the IDE ones in whatever
                // order the dictionary returns its keys.
                int i = 0;
                foreach (string id in controllerToDrive.Keys)
                {
                    Xsd.RASD_Type drivesRasd = new Xsd.RASD_Type();
                    Xsd.cimString driveNameRasd = new Xsd.cimString();
                    Xsd.cimString driveIdRasd = new Xsd.cimString();

                    driveIdRasd.Value = id;
                    drivesRasd.InstanceID = driveIdRasd;

                    // Parent "92" becomes a SCSI controller at address 0; for example, drives
                    // under "90", "91" and "92", with "90" enumerated first, give IDE controllers
                    // at addresses 0 and 1 and a SCSI controller at 0.
                    if (id.Equals("92"))
                    {
                        driveNameRasd.Value = "0";
                        drivesRasd.Address = driveNameRasd;
                        scsiControllers.Add(drivesRasd.InstanceID.Value, drivesRasd);
                    }
                    else if(id.Equals("90") || id.Equals("91"))
                    {
                        driveNameRasd.Value = i.ToString();
                        drivesRasd.Address = driveNameRasd;
                        ideControllers.Add(drivesRasd.InstanceID.Value, drivesRasd);
                        i++;
                    }
                }
            }

            // Runs only after every resource has been read, so every controller and drive is known
            // when they are joined.
            this.ProcessDisksAndAdapters(ideControllers, scsiControllers, controllerToDrive);

        }

        /// <summary>
        /// Records a drive under its parent controller ID and address, which
        /// ProcessDisksAndAdapters later reads to place it on a bus.
        /// </summary>
        private void AddControllerToDriveMapping(Xsd.RASD_Type driveRasd, Dictionary<string, Dictionary<byte, Xsd.RASD_Type>> controllerToDrive)
        {
            Dictionary<byte, Xsd.RASD_Type> drivesMap;
            string parentId;
            // Without a Parent, the controller is inferred from AddressOnParent: 0-1 maps to "90",
            // 2-3 to "91", 4-19 to "92", and 20 or more throws; for example 3 gives "91", and a
            // negative value gives "90".
            if (driveRasd.Parent == null)
            {
                Xsd.Helper.ValidateElementNotNull(driveRasd.AddressOnParent, "AddressOnParent");
                // Convert.ToInt32 throws on non-numeric text, so a malformed AddressOnParent
                // aborts the import.
                if (Convert.ToInt32(driveRasd.AddressOnParent.Value) < 2)
                {
                    parentId = "90";
                }
                else if (Convert.ToInt32(driveRasd.AddressOnParent.Value) < 4)
                {
                    parentId = "91";
                }
                else if (Convert.ToInt32(driveRasd.AddressOnParent.Value) < 20)
                {
                    parentId = "92";
                }
                else
                {
                    throw new System.Exception("AddressOnParent value greater than 20 is not supported.");
                }
            }
            else
            {
                Xsd.Helper.ValidateElementNotNull(driveRasd.Parent, "Parent");
                // An explicit Parent must be at least one character long and is used as given, so
                // it must match a controller's InstanceID exactly for the drive to be attached.
                Xsd.Helper.ValidateLength(driveRasd.Parent.Value, "Parent", 1, Int32.MaxValue);
                parentId = driveRasd.Parent.Value;
            }

            // The per-controller map is created when that controller's first drive is seen.
            if (!controllerToDrive.TryGetValue(parentId, out drivesMap))
            {
                drivesMap = new Dictionary<byte, Xsd.RASD_Type>();
                controllerToDrive.Add(parentId, drivesMap);
            }

            byte addressOnParent;
            // A valid Address becomes the drive's LUN; otherwise the next LUN is the number of
            // drives already mapped, so the third drive without an address gets 2.
            if (Xsd.Helper.ValidateAddress(driveRasd.Address, "Address"))
            {
                addressOnParent = Xsd.Helper.ConvertElement<byte>(driveRasd.Address.Value, "Address");
            }
            else
            {
                addressOnParent = (byte)drivesMap.Count;
            }

            //Spit error if duplicate disks are found.

            if (drivesMap.ContainsKey(addressOnParent))
            {
                throw new System.Exception("Error occurred");
            }
            drivesMap.Add(addressOnParent, driveRasd);

        }

        /// <summary>
        /// Throws whenever it is called and ignores its arguments; it is passed as the
        /// missing-resource handler for floppy lookups.
        /// </summary>
        private void SpitError(string name, string familyname, string release, string vmname)
        {
            throw new System.Exception("Error");
        }

        private void ProcessFloppyDrive(Xsd.RASD_Type rasd)
        {
            // The floppy's file is resolved through importContext using the references registered
            // in ProcessEnvelope; the lambda passes the current vm name to SpitError.
            VFD vfd = (VFD)importContext.LocateFileResource(rasd, CarmineObjectType.VFD, new ImportContext.MissingResourceHandler((name, familyName, release) => this.SpitError(name, familyName, release, vm.Name)));
            // A null lookup result adds no floppy drive.
            if (vfd != null)
            {
                FloppyDriveDetail floppyDrive = new FloppyDriveDetail();
                floppyDrive.VfdId = vfd.ID;
                vm.floppyDrives.Add(floppyDrive);
            }
        }

        private void ProcessComPort(Xsd.RASD_Type rasd)
        {
            Xsd.Helper.ValidateElementNotNull(rasd.Address, "Address");
            // Address is the 0-based port index, bounded by MaxCOMPorts minus 1, and is stored
            // 1-based; for example Address "0" becomes PortNumber 1.
            byte portNumber = Xsd.Helper.ConvertElement<byte>(rasd.Address.Value, "Address", 0, (byte)(CommonLimits.Instance.MaxCOMPorts - 1));

            string namedPipeValue;
            string textFileValue;

            COMPortDetail comPort = new COMPortDetail();
            comPort.PortNumber = (byte)(portNumber + 1);

            // NamedPipe wins over TextFile when both are present; with neither, the port is stored
            // as not attached.
            if (Xsd.Helper.TryGetAnyElement(rasd.Any, "NamedPipe", out namedPipeValue))
            {
                comPort.NamedPipe = namedPipeValue;
                comPort.Type = "NamedPipe";
            }
            else if (Xsd.Helper.TryGetAnyElement(rasd.Any, "TextFile", out textFileValue))
            {
                comPort.TextFile = textFileValue;
                comPort.Type = "TextFile";
            }
            else
            {
                comPort.Type = "NoAttach";
            }
            vm.comPorts.Add(comPort);
        }

        /// <summary>
        /// Processes the network adapter.
        /// </summary>
        /// <param name="rasd">The rasd.</param>
        private void ProcessNetworkAdapter(Xsd.RASD_Type rasd)
        {
            NICDetail nic = new NICDetail();

            bool hasStaticMacAddress;
            // The last argument is the default used when the element is absent, so an adapter is
            // dynamic unless StaticMacAddress is true.
            Xsd.Helper.TryGetAnyElement(rasd.Any, "StaticMacAddress", out hasStaticMacAddress, false);
            if (hasStaticMacAddress)
            {
                // With a static MAC, the address is taken from the RASD Address element.
                nic.EthernetAddress = rasd.Address.Value;

                // Save the type as Static.
                nic.EthernetAddressType = EthernetAddressType.Static.ToString();
            }
            else
            {
                nic.EthernetAddressType = EthernetAddressType.Dynamic.ToString();
            }

            // ParentId copies whatever vm.ID holds at this point.
            nic.ParentId = vm.ID;

            bool allowMacSpoofing;
            if (Xsd.Helper.TryGetAnyElement(rasd.Any, "AllowMacSpoofing", out allowMacSpoofing))
            {
                // The spoofing flag is stored as the text form of the boolean.
                nic.MACSpoofingEnabled = allowMacSpoofing.ToString();
            }

            // Legacy adapter names are rewritten in place on the input RASD before conversion; for
            // example "E1000" lower-cases to "e1000" and becomes "Emulated", and "vmxnet3" becomes
            // "Synthetic".
            if (rasd.ResourceSubType != null)
            {
                /* Note: This code is being retained for backward compability with Ovf exports from Vmm 2008 R2 beta. */
                if (rasd.ResourceSubType.Value.ToLower().Equals("e1000") ||
                    rasd.ResourceSubType.Value.ToLower().Equals("vlance") ||
                    rasd.ResourceSubType.Value.ToLower().Equals("pcnet32"))
                {
                    rasd.ResourceSubType.Value = "Emulated";
                }
                else if (rasd.ResourceSubType.Value.ToLower().Equals("vmxnet2") ||
                         rasd.ResourceSubType.Value.ToLower().Equals("vmxnet3"))
                {
                    rasd.ResourceSubType.Value = "Synthetic";
                }
                // Any other subtype must already be a NICType name, and the converted enum is
                // stored as text.
                nic.NICType = Xsd.Helper.ConvertElement<NICType>(rasd.ResourceSubType.Value, "ResourceSubType").ToString();
            }

            EthernetAddressType nicIpv4AddressType;
            // The IPv4 and IPv6 address types are read as EthernetAddressType values and stored
            // only when present.
            if (Xsd.Helper.TryGetAnyElement(rasd.Any, "IPv4AddressType", out nicIpv4AddressType))
            {
                nic.IPv4AddressType = nicIpv4AddressType;
            }

            EthernetAddressType nicIpv6AddressType;
            if (Xsd.Helper.TryGetAnyElement(rasd.Any, "IPv6AddressType", out nicIpv6AddressType))
            {
                nic.IPv6AddressType = nicIpv6AddressType;
            }

            // Only the first connection is used, trimmed, as the logical network name.
            if (rasd.Connection != null && rasd.Connection.Length > 0)
            {
                string networkName = rasd.Connection[0].Value.Trim();
                nic.logicalNetworkName = networkName;
            }
            vm.nics.Add(nic);
        }

        /// <summary>
        /// Processes the memory.
        /// </summary>
        /// <param name="rasd">The rasd.</param>
        private void ProcessMemory(Xsd.RASD_Type rasd)
        {
            // VirtualQuantity is read without a null check, so a memory entry must carry it.
            vm.Memory = rasd.VirtualQuantity.Value;

            bool dynamicMemoryEnabled;
            // vm.DynamicMemoryEnabled is set only when the element is present.
            if (Xsd.Helper.TryGetAnyElement(rasd.Any, "DynamicMemoryEnabled", out dynamicMemoryEnabled))
            {
                vm.DynamicMemoryEnabled = dynamicMemoryEnabled;
            }

            // MemoryLimit and TargetMemoryBuffer are read only when dynamic memory is enabled.
            if (dynamicMemoryEnabled)
            {
                int memoryLimit;
                if (Xsd.Helper.TryGetAnyElement(rasd.Any, "MemoryLimit", out memoryLimit))
                {
                    // MemoryLimit must lie between 0 and MaxMemoryInMB and is stored as text.
                    Xsd.Helper.ValidateElement<int>(memoryLimit, "MemoryLimit", 0, (int)(CommonLimits.Instance.MaxMemoryInMB));
                    vm.MaxMemory = memoryLimit.ToString();
                }

                ushort targetMemoryBuffer;
                if (Xsd.Helper.TryGetAnyElement(rasd.Any, "TargetMemoryBuffer", out targetMemoryBuffer))
                {
                    // TargetMemoryBuffer must lie between 0 and 100 and is stored as text.
                    Xsd.Helper.ValidateElement<int>(targetMemoryBuffer, "TargetMemoryBuffer", 0, 100);
                    vm.TargetAvailableMemoryPercent = targetMemoryBuffer.ToString();
                }
            }

            if (rasd.Weight != null)
            {
                // The memory weight is bounded by MaxRelativePriority, and the bound starts at 0.
                Xsd.Helper.ValidateElement<uint>(rasd.Weight.Value, "Weight", 0, (uint)(CommonLimits.Instance.MaxRelativePriority));
                vm.MemoryWeight = rasd.Weight.Value.ToString();
            }
        }

        /// <summary>
        /// Processes the video adapter.
        /// </summary>
        /// <param name="rasd">The rasd.</param>
        private void ProcessVideoAdapter(Xsd.RASD_Type rasd)
        {
            bool virtualVideoAdapterEnabled = false;
            // An absent element means enabled, so the video adapter is disabled only by an
            // explicit false.
            if (!Xsd.Helper.TryGetAnyElement(rasd.Any, "VirtualVideoAdapterEnabled", out virtualVideoAdapterEnabled))
            {
                virtualVideoAdapterEnabled = true;
            }
            vm.VirtualVideoAdapterEnabled = virtualVideoAdapterEnabled;

            if (virtualVideoAdapterEnabled)
            {
                int maxMonitors;
                if (Xsd.Helper.TryGetAnyElement(rasd.Any, "MaximumMonitors", out maxMonitors))
                {
                    // MaximumMonitors must lie between 1 and 4 and is stored as text.
                    Xsd.Helper.ValidateElement<int>(maxMonitors, "MaximumMonitors", 1, 4);
                    vm.MonitorMaximumCount = maxMonitors.ToString();
                }
                string monitorScreenResolution;
                if (Xsd.Helper.TryGetAnyElement(rasd.Any, "MaximumScreenResolution", out monitorScreenResolution))
                {
                    // The resolution string is checked by mapping it to an index together with
                    // maxMonitors, but the original string is what gets stored.
                    int resolutionIndex = MonitorResolutionLimits.GetMonitorResolutionIndex(maxMonitors, monitorScreenResolution);
                    Xsd.Helper.ValidateElement<int>(resolutionIndex, "MaximumScreenResolution", 0, 3); // 3 is the highest index in the MonitorResolutionLimits array.
                    // vm.MonitorResolutionMaximum is used by the client to set VMConfiguration.DisplayResolutionType, so it needs the text value, not the int index,
                    vm.MonitorResolutionMaximum = monitorScreenResolution;
                }
            }
        }


        /// <summary>
        /// Processes the processor.
        /// </summary>
        /// <param name="rasd">The rasd.</param>
        private void ProcessProcessor(Xsd.RASD_Type rasd)
        {
            // VirtualQuantity is read without a null check, and the processor count is stored as
            // text.
            vm.ProcessorCount = rasd.VirtualQuantity.Value.ToString();

            bool limitCpuidForMigration;
            // LimitCPUID and LimitProcessorFeatures change vm only when present.
            if (Xsd.Helper.TryGetAnyElement(rasd.Any, "LimitCPUID", out limitCpuidForMigration))
            {
                vm.LimitProcessorForMigration = limitCpuidForMigration;
            }

            bool limitProcessorFunctionality;
            if (Xsd.Helper.TryGetAnyElement(rasd.Any, "LimitProcessorFeatures", out limitProcessorFunctionality))
            {
                vm.LimitProcessorFunctionality = limitProcessorFunctionality;
            }

            int cpuUtilization;
            if (Xsd.Helper.TryGetAnyElement(rasd.Any, "ExpectedCPUUtilization", out cpuUtilization))
            {
                // Expected CPU utilization is a percentage from 0 to 100.
                Xsd.Helper.ValidateElement<int>(cpuUtilization, "ExpectedCPUUtilization", 0, 100);
                vm.ExpectedCPUUtilization = cpuUtilization;
            }

            if (rasd.Weight != null)
            {
                // The processor weight must lie between 1 and 1000000.
                Xsd.Helper.ValidateElement<uint>(rasd.Weight.Value, "Weight", 1, 1000000);
                vm.Priority = rasd.Weight.Value.ToString();
            }

            if (rasd.Reservation != null)
            {
                // Reservation must lie between 0 and 100 and is stored as text.
                Xsd.Helper.ValidateElement<ulong>(rasd.Reservation.Value, "Reservation", 0, 100);
                vm.CPUReserve = rasd.Reservation.Value.ToString();
            }

            if (rasd.Limit != null)
            {
                // A limit above 100 is scaled down by 1000 with integer division before the 0-100
                // check; for example 100000 becomes 100 and 50000 becomes 50, while 150 becomes 0;
                // the input RASD is changed in place.
                if (rasd.Limit.Value > 100)
                {
                    rasd.Limit.Value = rasd.Limit.Value / 1000;
                }
                Xsd.Helper.ValidateElement<ulong>(rasd.Limit.Value, "Limit", 0, 100);
                vm.CPUMax = rasd.Limit.Value.ToString();
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Joins controllers with the drives mapped under their InstanceID; a drive whose parent ID
        /// matches no controller is never added.
        /// </summary>
        public void ProcessDisksAndAdapters(Dictionary<string, Xsd.RASD_Type> ideControllers, Dictionary<string, Xsd.RASD_Type> scsiControllers, Dictionary<string, Dictionary<byte, Xsd.RASD_Type>> controllerToDrive)
        {
            foreach (Xsd.RASD_Type ideController in ideControllers.Values)
            {
                Xsd.Helper.ValidateElementNotNull(ideController.Address, "Address");
                // The IDE controller's Address becomes the bus number of its drives, bounded by
                // MaxIdeAdapters minus 1.
                byte controllerId = Xsd.Helper.ConvertElement<byte>(
                                        ideController.Address.Value,
                                        "Address",
                                        0,
                                        (byte)(CommonLimits.Instance.MaxIdeAdapters - 1));
                // An IDE controller with no mapped drives adds nothing to vm.
                if (controllerToDrive.ContainsKey(ideController.InstanceID.Value))
                {
                    Dictionary<byte, Xsd.RASD_Type> drivesMap = controllerToDrive[ideController.InstanceID.Value];

                    foreach (KeyValuePair<byte, Xsd.RASD_Type> pair in drivesMap)
                    {
                        byte lun = pair.Key;
                        // Each LUN must fit within NumDevicesPerIDEBus, so an automatic or
                        // explicit LUN past that count aborts the import.
                        Xsd.Helper.ValidateElement<uint>(lun, "Address", 0, (uint)(CommonLimits.Instance.NumDevicesPerIDEBus - 1));
                        Xsd.RASD_Type driveRasd = pair.Value;
                        // The resource type is parsed again from the stored RASD to choose between
                        // disk and DVD.
                        CimVirtualizationResourceType resourceType = (CimVirtualizationResourceType)Xsd.Helper.ConvertElement<int>(driveRasd.ResourceType.Value, "ResourceType");
                        if (resourceType == CimVirtualizationResourceType.DiskDrive || resourceType == CimVirtualizationResourceType.DiskImage)
                        {
                            this.AddDisk(controllerId, lun, VHDBusType.Ide, driveRasd);
                        }
                        else if (resourceType == CimVirtualizationResourceType.DvdDrive || resourceType == CimVirtualizationResourceType.CDDrive)
                        {
                            // pair.Key is the same value as lun.
                            this.AddDvd(controllerId, pair.Key, VHDBusType.Ide, driveRasd);
                        }
                    }
                }
            }

            foreach (Xsd.RASD_Type scsiController in scsiControllers.Values)
            {
                Xsd.Helper.ValidateElementNotNull(scsiController.Address, "Address");
                // The SCSI controller's Address becomes the bus number of its disks, bounded by
                // MaxSCSIAdapters minus 1.
                byte controllerId = Xsd.Helper.ConvertElement<byte>(
                                        scsiController.Address.Value,
                                        "Address",
                                        0,
                                        (byte)(CommonLimits.Instance.MaxSCSIAdapters - 1));

                byte scsiAdapterNumber;
                // AdapterNumber defaults to 7 and Shared to false when the elements are absent.
                Xsd.Helper.TryGetAnyElement(scsiController.Any, "AdapterNumber", out scsiAdapterNumber, (byte)7);

                bool isShared;
                Xsd.Helper.TryGetAnyElement(scsiController.Any, "Shared", out isShared, false);

                VMSCSIControllerType? controllerType = null;
                // Without a ResourceSubType the controller type stays null, and AddScsiAdapter
                // then uses the default no-type value.
                if (scsiController.ResourceSubType != null)
                {
                    //Validating and converting to a defined enum.
                    controllerType = Xsd.Helper.ConvertElement<VMSCSIControllerType>(scsiController.ResourceSubType.Value, "ResourceSubType");
                }
                // An adapter is added for every SCSI controller, even one with no drives, and its
                // device ID comes from AdapterNumber rather than from Address.
                this.AddScsiAdapter(scsiAdapterNumber, isShared, controllerType);
                if (controllerToDrive.ContainsKey(scsiController.InstanceID.Value))
                {
                    Dictionary<byte, Xsd.RASD_Type> drivesMap = controllerToDrive[scsiController.InstanceID.Value];
                    foreach (KeyValuePair<byte, Xsd.RASD_Type> pair in drivesMap)
                    {
                        byte lun = pair.Key;
                        // Each LUN must fit within NumDevicesPerScsiBus.
                        Xsd.Helper.ValidateElement<uint>(lun, "Address", 0, (uint)(CommonLimits.Instance.NumDevicesPerScsiBus - 1));
                        Xsd.RASD_Type driveRasd = pair.Value;
                        CimVirtualizationResourceType resourceType = (CimVirtualizationResourceType)Xsd.Helper.ConvertElement<int>(driveRasd.ResourceType.Value, "ResourceType");
                        // Only disks are attached on SCSI; DVD or CD entries mapped under a SCSI
                        // controller are not added.
                        if (resourceType == CimVirtualizationResourceType.DiskDrive || resourceType == CimVirtualizationResourceType.DiskImage)
                        {
                            this.AddDisk(controllerId, lun, VHDBusType.Scsi, driveRasd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the scsi adapter.
        /// </summary>
        /// <param name="adapterId">The adapter id.</param>
        /// <param name="isShared">if set to <c>true</c> [is shared].</param>
        /// <param name="controllerType">Type of the controller.</param>
        private void AddScsiAdapter(byte? adapterId, bool isShared, VMSCSIControllerType? controllerType)
        {
            // The adapter ID and the shared flag are stored as text, and a null controller type
            // becomes DefaultTypeNoType.
            SCSCIAdapterDetail scsiAdapter = new SCSCIAdapterDetail();
            scsiAdapter.ParentId = vm.ID;
            scsiAdapter.Shared = isShared.ToString();
            scsiAdapter.DeviceID = adapterId.ToString();
            scsiAdapter.SCSIControllerType = controllerType.GetValueOrDefault(VMSCSIControllerType.DefaultTypeNoType);
            vm.scsiAdapters.Add(scsiAdapter);
        }

        /// <summary>
        /// Adds the dvd.
        /// </summary>
        /// <param name="bus">The bus.</param>
        /// <param name="lun">The lun.</param>
        /// <param name="busType">Type of the bus.</param>
        /// <param name="driveRasd">The drive resource.</param>
        private void AddDvd(byte bus, byte lun, VHDBusType busType, Xsd.RASD_Type driveRasd)
        {
            // A null missing-resource handler is passed for ISO lookups.
            ISO resource = (ISO)importContext.LocateFileResource(driveRasd, CarmineObjectType.ISO, null);

            bool isLinked;
            Xsd.Helper.TryGetAnyElement(driveRasd.Any, "ISOLinked", out isLinked, false);

            DVDDriveDetail dvdDrive = new DVDDriveDetail();
            dvdDrive.ParentId = vm.ID;
            dvdDrive.Bus = bus;
            dvdDrive.Lun = lun;
            // When no ISO is found, the DVD drive is still added, with its ISO left unset.
            if (resource != null)
            {
                dvdDrive.ISO = resource.ToString();

            }
            vm.dvdDrives.Add(dvdDrive);
        }

        /// <summary>
        /// Adds the disk.
        /// </summary>
        /// <param name="bus">The bus.</param>
        /// <param name="lun">The lun.</param>
        /// <param name="busType">Type of the bus.</param>
        /// <param name="driveRasd">The drive resource.</param>
        private void AddDisk(byte bus, byte lun, VHDBusType busType, Xsd.RASD_Type driveRasd)
        {
            // Bus and LUN come from the controller address and the drive map key, and the bus type
            // is stored as text.
            VirtualDiskDriveDetail virtualDiskDrive = new VirtualDiskDriveDetail();
            virtualDiskDrive.Bus = bus;
            virtualDiskDrive.Lun = lun;
            virtualDiskDrive.vhdBusType = busType.ToString();
            // The volume type defaults to None and is replaced only when a VolumeType element is
            // present.
            virtualDiskDrive.volumeType = VolumeType.None;
            virtualDiskDrive.ParentId = vm.ID;

            VolumeType volumeType;
            if (Xsd.Helper.TryGetAnyElement(driveRasd.Any, "VolumeType", out volumeType))
            {
                virtualDiskDrive.volumeType = volumeType;
            }
            vm.virtualDiskDrives.Add(virtualDiskDrive);
        }

        #endregion Private Methods
    }
}
