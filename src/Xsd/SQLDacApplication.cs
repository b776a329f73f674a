namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class SQLDacApplication : ApplicationDeployment {
		
		private string dacInstanceField;
		
		private bool skipPolicyValidationField;
		
		private bool skipPolicyValidationFieldSpecified;
		
		private string sQLInstanceField;
		
		private SQLAuthenticationType sQLAuthenticationTypeField;
		
		private bool sQLAuthenticationTypeFieldSpecified;
		
		private string sQLDeploymentRunAsAccountRefField;
		
		private DACUninstallModeType uninstallModeField;
		
		private bool uninstallModeFieldSpecified;
		
		private bool blockOnChangesField;
		
		private bool blockOnChangesFieldSpecified;
		
		private bool ignoreDataLossField;
		
		private bool ignoreDataLossFieldSpecified;
		
		private bool rollbackOnFailureField;
		
		private bool rollbackOnFailureFieldSpecified;
		
		private SQLScriptCommand[] sQLScriptCommandField;
		
		/// <remarks/>
		public string DacInstance {
			get {
				return this.dacInstanceField;
			}
			set {
				this.dacInstanceField = value;
			}
		}
		
		/// <remarks/>
		public bool SkipPolicyValidation {
			get {
				return this.skipPolicyValidationField;
			}
			set {
				this.skipPolicyValidationField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SkipPolicyValidationSpecified {
			get {
				return this.skipPolicyValidationFieldSpecified;
			}
			set {
				this.skipPolicyValidationFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public string SQLInstance {
			get {
				return this.sQLInstanceField;
			}
			set {
				this.sQLInstanceField = value;
			}
		}
		
		/// <remarks/>
		public SQLAuthenticationType SQLAuthenticationType {
			get {
				return this.sQLAuthenticationTypeField;
			}
			set {
				this.sQLAuthenticationTypeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SQLAuthenticationTypeSpecified {
			get {
				return this.sQLAuthenticationTypeFieldSpecified;
			}
			set {
				this.sQLAuthenticationTypeFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public string SQLDeploymentRunAsAccountRef {
			get {
				return this.sQLDeploymentRunAsAccountRefField;
			}
			set {
				this.sQLDeploymentRunAsAccountRefField = value;
			}
		}
		
		/// <remarks/>
		public DACUninstallModeType UninstallMode {
			get {
				return this.uninstallModeField;
			}
			set {
				this.uninstallModeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool UninstallModeSpecified {
			get {
				return this.uninstallModeFieldSpecified;
			}
			set {
				this.uninstallModeFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool BlockOnChanges {
			get {
				return this.blockOnChangesField;
			}
			set {
				this.blockOnChangesField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool BlockOnChangesSpecified {
			get {
				return this.blockOnChangesFieldSpecified;
			}
			set {
				this.blockOnChangesFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool IgnoreDataLoss {
			get {
				return this.ignoreDataLossField;
			}
			set {
				this.ignoreDataLossField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool IgnoreDataLossSpecified {
			get {
				return this.ignoreDataLossFieldSpecified;
			}
			set {
				this.ignoreDataLossFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public bool RollbackOnFailure {
			get {
				return this.rollbackOnFailureField;
			}
			set {
				this.rollbackOnFailureField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RollbackOnFailureSpecified {
			get {
				return this.rollbackOnFailureFieldSpecified;
			}
			set {
				this.rollbackOnFailureFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SQLScriptCommand")]
		public SQLScriptCommand[] SQLScriptCommand {
			get {
				return this.sQLScriptCommandField;
			}
			set {
				this.sQLScriptCommandField = value;
			}
		}
	}
}
