namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute("OperatingSystemUnattendedInstallSection", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class OperatingSystemUnattendedInstallSection_Type : Section_Type {
		
		private string fullNameField;
		
		private string organizationField;
		
		private string productKeyField;
		
		private string computerNameField;
		
		private string joinWorkgroupField;
		
		private int timeZoneField;
		
		private bool timeZoneFieldSpecified;
		
		private string unattendedInstallFileRefField;
		
		private ServerFeatureType[] serverFeatureField;
		
		private string guiRunOnceField;
		
		private string[] itemsField;
		
		private ItemsChoiceType[] itemsElementNameField;
		
		private string joinDomainField;
		
		private string[] items1Field;
		
		private Items1ChoiceType[] items1ElementNameField;
		
		/// <remarks/>
		public string FullName {
			get {
				return this.fullNameField;
			}
			set {
				this.fullNameField = value;
			}
		}
		
		/// <remarks/>
		public string Organization {
			get {
				return this.organizationField;
			}
			set {
				this.organizationField = value;
			}
		}
		
		/// <remarks/>
		public string ProductKey {
			get {
				return this.productKeyField;
			}
			set {
				this.productKeyField = value;
			}
		}
		
		/// <remarks/>
		public string ComputerName {
			get {
				return this.computerNameField;
			}
			set {
				this.computerNameField = value;
			}
		}
		
		/// <remarks/>
		public string JoinWorkgroup {
			get {
				return this.joinWorkgroupField;
			}
			set {
				this.joinWorkgroupField = value;
			}
		}
		
		/// <remarks/>
		public int TimeZone {
			get {
				return this.timeZoneField;
			}
			set {
				this.timeZoneField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool TimeZoneSpecified {
			get {
				return this.timeZoneFieldSpecified;
			}
			set {
				this.timeZoneFieldSpecified = value;
			}
		}
		
		/// <remarks/>
		public string UnattendedInstallFileRef {
			get {
				return this.unattendedInstallFileRefField;
			}
			set {
				this.unattendedInstallFileRefField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ServerFeature")]
		public ServerFeatureType[] ServerFeature {
			get {
				return this.serverFeatureField;
			}
			set {
				this.serverFeatureField = value;
			}
		}
		
		/// <remarks/>
		public string GuiRunOnce {
			get {
				return this.guiRunOnceField;
			}
			set {
				this.guiRunOnceField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("LocalAdminPassword", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("LocalAdminRunAsAccountRef", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("LocalAdminUserName", typeof(string))]
		[System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
		public string[] Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ItemsChoiceType[] ItemsElementName {
			get {
				return this.itemsElementNameField;
			}
			set {
				this.itemsElementNameField = value;
			}
		}
		
		/// <remarks/>
		public string JoinDomain {
			get {
				return this.joinDomainField;
			}
			set {
				this.joinDomainField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("DomainAdminRunAsAccountRef", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("DomainUserName", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("DomainUserPassword", typeof(string))]
		[System.Xml.Serialization.XmlChoiceIdentifierAttribute("Items1ElementName")]
		public string[] Items1 {
			get {
				return this.items1Field;
			}
			set {
				this.items1Field = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Items1ElementName")]
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public Items1ChoiceType[] Items1ElementName {
			get {
				return this.items1ElementNameField;
			}
			set {
				this.items1ElementNameField = value;
			}
		}
	}
}
