namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class ApplicationSetting {
		
		private string settingNameField;
		
		private string descriptionField;
		
		private string defaultValueField;
		
		private string valueField;
		
		private bool mandatoryField;
		
		private bool isSecureField;
		
		private ApplicationSettingType typeField;
		
		private bool typeFieldSpecified;
		
		/// <remarks/>
		public string SettingName {
			get {
				return this.settingNameField;
			}
			set {
				this.settingNameField = value;
			}
		}
		
		/// <remarks/>
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		/// <remarks/>
		public string DefaultValue {
			get {
				return this.defaultValueField;
			}
			set {
				this.defaultValueField = value;
			}
		}
		
		/// <remarks/>
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
		
		/// <remarks/>
		public bool Mandatory {
			get {
				return this.mandatoryField;
			}
			set {
				this.mandatoryField = value;
			}
		}
		
		/// <remarks/>
		public bool IsSecure {
			get {
				return this.isSecureField;
			}
			set {
				this.isSecureField = value;
			}
		}
		
		/// <remarks/>
		public ApplicationSettingType Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TypeSpecified {
			get {
				return this.typeFieldSpecified;
			}
			set {
				this.typeFieldSpecified = value;
			}
		}
	}
}
