/*
 * A PowerShell cmdlet, Import-SCVirtualMachine, that turns an OVF descriptor into a VM import.
 * ProcessRecord drops disk-path entries that are just a newline, validates the parameters,
 * deserializes the descriptor into Xsd.EnvelopeType through a schema-validating XmlReader, and
 * converts it with Xsd2VirtualMachine into a VirtualMachineDetail. That detail, the disk paths,
 * library share, server names, VM name and both switches are then passed to
 * PowershellCommandletExecutor.BuildImportScript. Every failure is raised as a plain Exception
 * that ends the cmdlet.
 */
namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool
{
    #region

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Management.Automation;
    using System.Xml;    
    using System.Xml.Serialization;
    using Microsoft.SystemCenter.VirtualMachineManager.Remoting;
    using Microsoft.VirtualManager.Remoting;
    #endregion

    /// <summary>
    /// Import-SCVirtualMachine OVF Tool.
    /// </summary>
    [Cmdlet(VerbsData.Import, "SCVirtualMachine")]
    public class ImportVirtualMachine: PSCmdlet
    {
        #region Members

        /// <summary>
        /// Default namespace handed to the XmlSerializer that reads the envelope.
        /// </summary>
        private const string DefaultXsdNamespace = "Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd";
        /// <summary>
        /// Backing field that is replaced on every read of XmlReaderSettings.
        /// </summary>
        private static XmlReaderSettings oXmlReaderSettings;
        /// <summary>
        /// Both switches are forwarded to BuildImportScript through IsPresent.
        /// </summary>
        [Parameter(HelpMessage = "AllowUnencryptedTransfer has default value of false.")]
        public SwitchParameter AllowUnencryptedTransfer;
        [Parameter(HelpMessage = "Overwrite has default value of false.")]
        public SwitchParameter Overwrite;
        #endregion

        #region Properties
        /// <summary>
        /// Holds the OVF XmlReaderSetting to be used 
        /// </summary>
        private static XmlReaderSettings XmlReaderSettings
        {
            // Builds new settings on each read. With both resolvers null, no external entities or
            // schemas are fetched, and MaxCharactersFromEntities limits entity expansion to 1000
            // characters. CloseInput makes disposing the XmlReader also close the StreamReader
            // passed to it.
            get
            {
                oXmlReaderSettings = new XmlReaderSettings();
                oXmlReaderSettings.ValidationType = System.Xml.ValidationType.Schema;
                oXmlReaderSettings.ValidationFlags |= System.Xml.Schema.XmlSchemaValidationFlags.AllowXmlAttributes;
                oXmlReaderSettings.CloseInput = true;
                oXmlReaderSettings.MaxCharactersFromEntities = 1000L;
                oXmlReaderSettings.XmlResolver = null;
                oXmlReaderSettings.Schemas.XmlResolver = null;
                return oXmlReaderSettings;

            }
        }
        
        /// <summary>
        /// Gets or sets the source OVF package.
        /// </summary>
        [Parameter(HelpMessage = "ImportVMPath is required Parameter", Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string ImportVMPath { get; set; }

        /// <summary>
        /// LibraryServerObject: required parameter
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(HelpMessage = "LibraryServerObject is required Parameter", Mandatory = true)]
        public LibraryServer LibraryServerObject { get; set; }

        /// <summary>
        ///  VMMServerObject: required parameter
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(HelpMessage = "Default VMMServer connection is taken if its not specified.", Mandatory = true)]
        public ServerConnection VMMServerObject { get; set; }

        /// <summary>
        /// LibrarySharePath: required parameter
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(HelpMessage = "LibrarySharePath is required Parameter", Mandatory = true)]
        public string LibrarySharePath { get; set; }


        /// <summary>
        /// Gets or sets the paths of the source virtual hard disks.
        /// </summary>
        [Parameter(HelpMessage = "VHDSourcePath is required Parameter. Its given in the following format '1.vhd' , '2.vhd'.", Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public List<string> VHDSourcePath { get; set; }
        
        /// <summary>
        /// Get or sets the VMName. 
        /// </summary>
        [Parameter(HelpMessage = "VMName is required Parameter", Mandatory = true)]
        [ValidateNotNullOrEmpty]
        public string VMName { get; set; }

        #endregion
        #region Functions
        /// <summary>
        /// Checks run in order and the first failure throws. Extensions are lower-cased before
        /// comparison, so ".OVF" and ".VHD" are accepted.
        /// </summary>
        private void ValidateInputParams()
        {
            if (null == VMMServerObject)
            {
                throw (new Exception("Error: VMMServer could not be found."));
            }

            if (!File.Exists(this.ImportVMPath))
            {
                throw (new Exception("Error: Specified ImportVMPath doesn't exist. Specify a valid path."));
            }
            if (!Path.GetExtension(this.ImportVMPath).ToLower().Equals(".ovf"))
            {
                Console.WriteLine(Path.GetFileName(this.ImportVMPath) + " is not in supported format.");
                throw (new Exception("Error: Only ovf format is supported."));
            }
            for (int itrForVHDSourcePath = 0; itrForVHDSourcePath < VHDSourcePath.Count; itrForVHDSourcePath++)
            {
                if (!File.Exists(VHDSourcePath[itrForVHDSourcePath]))
                {
                    // The offending path is written to the pipeline before the exception so the
                    // caller can see which entry failed.
                    WriteObject(VHDSourcePath[itrForVHDSourcePath]);
                    throw (new Exception("Error: Specified VHDSourcePath doesn't exist. Specify a valid path."));
                }
                if (!Path.GetExtension(VHDSourcePath[itrForVHDSourcePath]).ToLower().Equals(".vhd"))
                {
                    WriteObject(VHDSourcePath[itrForVHDSourcePath]);
                    throw (new Exception("Error: Specified VHDSourcePath doesn't point to a VHD"));
                }
            }
            // Runs last, but ProcessRecord has already read LibraryServerObject.FQDN before
            // calling this method.
            if (null == LibraryServerObject.FQDN)
            {
                throw (new Exception("Error: Invalid library server object."));
            }
        }
        /// <summary>
        /// Processes each record.
        /// </summary>
        protected override void ProcessRecord()
        {                        
            // Only entries exactly equal to Environment.NewLine are removed from VHDSourcePath;
            // empty or whitespace-only entries remain and then fail the file-existence check.
            String vmmServerName = null; 
            // Remove empty item. 
            VHDSourcePath.RemoveAll(delegate(string item) {return (item == System.Environment.NewLine);} );            
            String libraryServerName = LibraryServerObject.FQDN;
            // Validate Input params.
            ValidateInputParams();
            vmmServerName = VMMServerObject.FQDN;
            // The true argument lets StreamReader detect the encoding from a byte order mark.
            using (System.IO.StreamReader reader = new System.IO.StreamReader(ImportVMPath, true))
            {
                
                Xsd.EnvelopeType envelope;
                try
                {
                     using (XmlReader xmlReader = XmlReader.Create(reader, XmlReaderSettings))
                     {
                         //OVF Xml Deserialization 
                         XmlSerializer vmOVFSerializer = new XmlSerializer(typeof(Xsd.EnvelopeType), DefaultXsdNamespace);
                         envelope = (Xsd.EnvelopeType)(vmOVFSerializer.Deserialize(xmlReader));
                     }
                }
                catch (InvalidOperationException xmlException)
                {
                    // XmlSerializer reports malformed or invalid XML as InvalidOperationException;
                    // its text is copied into the new message, not attached as the inner
                    // exception.
                    throw (new Exception("Exception during VM deserialization: " + xmlException));
                }

                // converting from Xsd generated class to a class which conatains original virtual machine properties. 
                Xsd2VirtualMachine xsd2VirtualMachine = new Xsd2VirtualMachine();
                // Called for its side effect before the envelope is processed; the factory's
                // return value is not kept.
                VirtualizationPlatformFactory.createVirtualizationPlatformObject("vmm").commonTags();
                xsd2VirtualMachine.ProcessEnvelope(envelope);
                // The converted machine is read from the converter's vm field after
                // ProcessEnvelope returns.
                VirtualMachineDetail vmProp = xsd2VirtualMachine.vm;
                // Calling powershell API to do deployment.
                PowershellCommandletExecutor.BuildImportScript(vmProp, vmmServerName, LibrarySharePath, VHDSourcePath, libraryServerName, VMName, AllowUnencryptedTransfer.IsPresent, Overwrite.IsPresent);
                // Status text written after BuildImportScript returns without throwing.
                WriteObject("Powershell call returned for BuildImportScript");
            }

        }
        #endregion 
    }
}
