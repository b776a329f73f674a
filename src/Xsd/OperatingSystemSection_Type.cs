namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
	[System.Xml.Serialization.XmlRootAttribute("OperatingSystemSection", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
	public class OperatingSystemSection_Type : Section_Type {
		
		private System.Xml.XmlElement[] anyField;
		
		private ushort idField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAnyElementAttribute()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public ushort id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
	}
}
