namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
	[System.Xml.Serialization.XmlRootAttribute("Envelope", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
	public class EnvelopeType {
		
		private File_Type[] referencesField;
		
		private Section_Type[] sectionField;
		
		private Content_Type itemField;
		
		private System.Xml.XmlAttribute[] anyAttrField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("File", IsNullable=false)]
		public File_Type[] References {
			get {
				return this.referencesField;
			}
			set {
				this.referencesField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("DiskSection", typeof(DiskSection_Type))]
		[System.Xml.Serialization.XmlElementAttribute("NetworkSection", typeof(NetworkSection_Type))]
		public Section_Type[] Section {
			get {
				return this.sectionField;
			}
			set {
				this.sectionField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("VirtualSystem", typeof(VirtualSystem_Type))]
		[System.Xml.Serialization.XmlElementAttribute("VirtualSystemCollection", typeof(VirtualSystemCollection_Type))]
		public Content_Type Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Xml.XmlAttribute[] AnyAttr {
			get {
				return this.anyAttrField;
			}
			set {
				this.anyAttrField = value;
			}
		}
	}
}
