namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class SQLScriptCommand {
		
		private SQLScriptCommandType sQLScriptTypeField;
		
		private int deploymentOrderField;
		
		private string parametersField;
		
		private string sQLScriptRefField;
		
		private string runAsAccountRefField;
		
		private int loginTimeoutSecondsField;
		
		private bool loginTimeoutSecondsFieldSpecified;
		
		private int executionTimeoutSecondsField;
		
		private bool executionTimeoutSecondsFieldSpecified;
		
		private string outputFilePathField;
		
		private string databaseNameField;
		
		private bool encryptConnectionField;
		
		private bool encryptConnectionFieldSpecified;
		
		private SQLAuthenticationType sQLAuthenticationTypeField;
		
		private bool sQLAuthenticationTypeFieldSpecified;
		
		/// <remarks/>
		public SQLScriptCommandType SQLScriptType {
			get {
				return this.sQLScriptTypeField;
			}
			set {
				this.sQLScriptTypeField = value;
			}
		}
		
		/// <remarks/>
		public int DeploymentOrder {
			get {
				return this.deploymentOrderField;
			}
			set {
				this.deploymentOrderField = value;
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
		public string SQLScriptRef {
			get {
				return this.sQLScriptRefField;
			}
			set {
				this.sQLScriptRefField = value;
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
		public int LoginTimeoutSeconds {
			get {
				return this.loginTimeoutSecondsField;
			}
			set {
				this.loginTimeoutSecondsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool LoginTimeoutSecondsSpecified {
			get {
				return this.loginTimeoutSecondsFieldSpecified;
			}
			set {
				this.loginTimeoutSecondsFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public int ExecutionTimeoutSeconds {
			get {
				return this.executionTimeoutSecondsField;
			}
			set {
				this.executionTimeoutSecondsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ExecutionTimeoutSecondsSpecified {
			get {
				return this.executionTimeoutSecondsFieldSpecified;
			}
			set {
				this.executionTimeoutSecondsFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public string OutputFilePath {
			get {
				return this.outputFilePathField;
			}
			set {
				this.outputFilePathField = value;
			}
		}
		
		/// <remarks/>
		public string DatabaseName {
			get {
				return this.databaseNameField;
			}
			set {
				this.databaseNameField = value;
			}
		}
		
		/// <remarks/>
		public bool EncryptConnection {
			get {
				return this.encryptConnectionField;
			}
			set {
				this.encryptConnectionField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool EncryptConnectionSpecified {
			get {
				return this.encryptConnectionFieldSpecified;
			}
			set {
				this.encryptConnectionFieldSpecified = value;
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
	}
}
