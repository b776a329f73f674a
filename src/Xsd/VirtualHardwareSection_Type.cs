namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
	[System.Xml.Serialization.XmlRootAttribute("VirtualHardwareSection", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
	public class VirtualHardwareSection_Type : Section_Type {
		
		private VSSD_Type systemField;
		
		private RASD_Type[] itemField;
		
		private System.Xml.XmlElement[] anyField;
		
		/// <remarks/>
		public VSSD_Type System {
			get {
				return this.systemField;
			}
			set {
				this.systemField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Item")]
		public RASD_Type[] Item {
			get {
				return this.itemField;
			}
			set {
				this.itemField = value;
			}
		}
		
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
	}
}
