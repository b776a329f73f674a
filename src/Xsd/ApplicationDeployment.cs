namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute("WebDeployApplication", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class ApplicationDeployment {
		
		private ScriptCommand[] scriptCommandField;
		
		private string applicationPackageRefField;
		
		private ApplicationSetting[] applicationSettingField;
		
		private string nameField;
		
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
		public string ApplicationPackageRef {
			get {
				return this.applicationPackageRefField;
			}
			set {
				this.applicationPackageRefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ApplicationSetting")]
		public ApplicationSetting[] ApplicationSetting {
			get {
				return this.applicationSettingField;
			}
			set {
				this.applicationSettingField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
	}
}
