namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
	public class VirtualSystem_Type : Content_Type {
		
		private Section_Type[] itemsField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("VirtualHardwareSection", typeof(VirtualHardwareSection_Type))]
		[System.Xml.Serialization.XmlElementAttribute("OperatingSystemSection", typeof(OperatingSystemSection_Type))]
		[System.Xml.Serialization.XmlElementAttribute("EulaSection", typeof(EulaSection_Type))]
		[System.Xml.Serialization.XmlElementAttribute("ProductSection", typeof(ProductSection_Type))]
		[System.Xml.Serialization.XmlElementAttribute("CapabilityProfileSection", typeof(CapabilityProfileSection_Type), Namespace="http://www.microsoft.com/schema/vmmst")]
		[System.Xml.Serialization.XmlElementAttribute("GrantedToSection", typeof(GrantedToSectionType), Namespace="http://www.microsoft.com/schema/vmmst")]
		public Section_Type[] Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}
	}
}
