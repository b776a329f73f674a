namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute("ApplicationSection", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class ApplicationSection_Type : Section_Type {
		
		private string[] compatibleOperatingSystemsField;
		
		private ScriptCommand[] scriptCommandField;
		
		private ApplicationDeployment[] webDeployApplicationField;
		
		private SQLDacApplication[] sQLDacApplicationField;
		
		private ApplicationDeployment[] serverAppVApplicationField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("OperatingSystemId", IsNullable=false)]
		public string[] CompatibleOperatingSystems {
			get {
				return this.compatibleOperatingSystemsField;
			}
			set {
				this.compatibleOperatingSystemsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ScriptCommand")]
		public ScriptCommand[] ScriptCommand {
			get {
				return this.scriptCommandField;
			}
			set {
				this.scriptCommandField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("WebDeployApplication")]
		public ApplicationDeployment[] WebDeployApplication {
			get {
				return this.webDeployApplicationField;
			}
			set {
				this.webDeployApplicationField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SQLDacApplication")]
		public SQLDacApplication[] SQLDacApplication {
			get {
				return this.sQLDacApplicationField;
			}
			set {
				this.sQLDacApplicationField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ServerAppVApplication")]
		public ApplicationDeployment[] ServerAppVApplication {
			get {
				return this.serverAppVApplicationField;
			}
			set {
				this.serverAppVApplicationField = value;
			}
		}
	}
}
