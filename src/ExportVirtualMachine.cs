/*
 * Exports one VM as an OVF file from PowerShell. The VirtualizationPlatform string picks a
 * platform writer, and the VM's data is fetched through the connection's FQDN and the VM name. The
 * writer then sets its namespace tags, turns the VM into an EnvelopeType, and the envelope is
 * serialized to ExportVMPath. commonTags must run before the namespace prefixes are bound, because
 * the platform prefix and namespace are read from static Helper fields that it sets.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    #region

    using System;
    using System.IO;
    using System.Management.Automation;
    using System.Xml.Serialization;
    using Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd;
    using Microsoft.SystemCenter.VirtualMachineManager.Remoting;
    using Microsoft.VirtualManager.Remoting;
    #endregion

    /// <summary>
    /// Export-SCVirtualMachine OVF Tool.
    /// </summary>
    [Cmdlet(VerbsData.Export, "SCVirtualMachine")]
    public class ExportVirtualMachine : PSCmdlet
    {
        #region Properties
        /// <summary>
        /// Get or sets the name of the VM to export.
        /// </summary>
        [Parameter(HelpMessage = "VMName is required Parameter", Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string VMName { get; set; }

        /// <summary>
        ///  VMMServerObject: required parameter
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(HelpMessage = "VMMServerObject is required Parameter", Mandatory = true)]
        public ServerConnection VMMServerObject { get; set; }

        /// <summary>
        /// Gets or sets the path of the OVF to write.
        /// </summary>
        [Parameter(HelpMessage = "ExportVMPath is required Parameter", Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string ExportVMPath { get; set; }

        /// <summary>
        /// Gets or sets the platform the OVF is written for: vmm, vcenter or xen.
        /// </summary>
        [Parameter(HelpMessage = "VirtualizationPlatform is required Parameter: vmm, vcenter or xen", Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string VirtualizationPlatform { get; set; }

        #endregion
        #region Functions
        /// <summary>
        /// Processes each record.
        /// </summary>
        protected override void ProcessRecord()
        {
            // The factory returns null for a name it does not recognise, and the check below turns
            // that into an error.
            IVirtualizationPlatform platform = VirtualizationPlatformFactory.createVirtualizationPlatformObject(VirtualizationPlatform);
            if (null == platform)
            {
                // A plain Exception thrown here ends the record before any VM data is fetched or
                // any file is touched.
                throw (new Exception("Error: Unknown VirtualizationPlatform " + VirtualizationPlatform + ". Specify vmm, vcenter or xen."));
            }
            VM vm = PowershellCommandletExecutor.GetDataForExportScript(VMMServerObject.FQDN, VMName);
            // This call has to come before the prefixes are bound further down, since it sets
            // Helper.NamespacePrefix and Helper.Namespace; the Xen writer, for example, sets the
            // prefix to xenovf.
            platform.commonTags();
            platform.Process(vm);
            EnvelopeType envelope = platform.GetEnvelope();

            // Binding fixed prefixes makes the serializer write ovf:, rasd: and vssd: element
            // names instead of generated prefixes such as d1p1.
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add("ovf", "http://schemas.dmtf.org/ovf/envelope/1");
            namespaces.Add("rasd", "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingData");
            namespaces.Add("vssd", "http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData");
            // The platform's own extension namespace is bound last, from the static values that
            // commonTags set.
            namespaces.Add(Helper.NamespacePrefix, Helper.Namespace);
            // StreamWriter creates the file or overwrites an existing one. It writes UTF-8 by
            // default, and the using block flushes and closes the file before the result message
            // is written.
            using (StreamWriter writer = new StreamWriter(ExportVMPath))
            {
                new XmlSerializer(typeof(EnvelopeType)).Serialize(writer, envelope, namespaces);
            }
            WriteObject("VM " + VMName + " exported to " + ExportVMPath);
        }
        #endregion
    }
}
