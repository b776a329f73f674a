namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class ScriptCommand {
		
		private string executableField;
		
		private string parametersField;
		
		private string customResourceRefField;
		
		private string runAsAccountRefField;
		
		private int timeoutSecondsField;
		
		private bool timeoutSecondsFieldSpecified;
		
		private string workingDirectoryField;
		
		private string persistStandardOutputPathField;
		
		private string persistStandardErrorPathField;
		
		private string standardErrorRegexField;
		
		private string standardOutputRegexField;
		
		private string exitCodeRegexField;
		
		private ScriptCommandExecutionPolicyType errorPolicyField;
		
		private bool errorPolicyFieldSpecified;
		
		private string rebootExitCodeRegexField;
		
		private bool restartScriptOnExitCodeRebootField;
		
		private bool restartScriptOnExitCodeRebootFieldSpecified;
		
		private bool alwaysRebootField;
		
		private bool alwaysRebootFieldSpecified;
		
		private string standardInputField;
		
		private ScriptCommandType scriptTypeField;
		
		/// <remarks/>
		public string Executable {
			get {
				return this.executableField;
			}
			set {
				this.executableField = value;
			}
		}
		
		/// <remarks/>
		public string Parameters {
			get {
				return this.parametersField;
			}
			set {
				this.parametersField = value;
			}
		}
		
		/// <remarks/>
		public string CustomResourceRef {
			get {
				return this.customResourceRefField;
			}
			set {
				this.customResourceRefField = value;
			}
		}
		
		/// <remarks/>
		public string RunAsAccountRef {
			get {
				return this.runAsAccountRefField;
			}
			set {
				this.runAsAccountRefField = value;
			}
		}
		
		/// <remarks/>
		public int TimeoutSeconds {
			get {
				return this.timeoutSecondsField;
			}
			set {
				this.timeoutSecondsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimeoutSecondsSpecified {
			get {
				return this.timeoutSecondsFieldSpecified;
			}
			set {
				this.timeoutSecondsFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public string WorkingDirectory {
			get {
				return this.workingDirectoryField;
			}
			set {
				this.workingDirectoryField = value;
			}
		}
		
		/// <remarks/>
		public string PersistStandardOutputPath {
			get {
				return this.persistStandardOutputPathField;
			}
			set {
				this.persistStandardOutputPathField = value;
			}
		}
		
		/// <remarks/>
		public string PersistStandardErrorPath {
			get {
				return this.persistStandardErrorPathField;
			}
			set {
				this.persistStandardErrorPathField = value;
			}
		}
		
		/// <remarks/>
		public string StandardErrorRegex {
			get {
				return this.standardErrorRegexField;
			}
			set {
				this.standardErrorRegexField = value;
			}
		}
		
		/// <remarks/>
		public string StandardOutputRegex {
			get {
				return this.standardOutputRegexField;
			}
			set {
				this.standardOutputRegexField = value;
			}
		}
		
		/// <remarks/>
		public string ExitCodeRegex {
			get {
				return this.exitCodeRegexField;
			}
			set {
				this.exitCodeRegexField = value;
			}
		}
		
		/// <remarks/>
		public ScriptCommandExecutionPolicyType ErrorPolicy {
			get {
				return this.errorPolicyField;
			}
			set {
				this.errorPolicyField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ErrorPolicySpecified {
			get {
				return this.errorPolicyFieldSpecified;
			}
			set {
				this.errorPolicyFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public string RebootExitCodeRegex {
			get {
				return this.rebootExitCodeRegexField;
			}
			set {
				this.rebootExitCodeRegexField = value;
			}
		}
		
		/// <remarks/>
		public bool RestartScriptOnExitCodeReboot {
			get {
				return this.restartScriptOnExitCodeRebootField;
			}
			set {
				this.restartScriptOnExitCodeRebootField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RestartScriptOnExitCodeRebootSpecified {
			get {
				return this.restartScriptOnExitCodeRebootFieldSpecified;
			}
			set {
				this.restartScriptOnExitCodeRebootFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool AlwaysReboot {
			get {
				return this.alwaysRebootField;
			}
			set {
				this.alwaysRebootField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AlwaysRebootSpecified {
			get {
				return this.alwaysRebootFieldSpecified;
			}
			set {
				this.alwaysRebootFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public string StandardInput {
			get {
				return this.standardInputField;
			}
			set {
				this.standardInputField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public ScriptCommandType scriptType {
			get {
				return this.scriptTypeField;
			}
			set {
				this.scriptTypeField = value;
			}
		}
	}
}
