namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute("GrantedToSection", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class GrantedToSectionType : Section_Type {
		
		private UserOrGroupType[] userOrGroupField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("UserOrGroup")]
		public UserOrGroupType[] UserOrGroup {
			get {
				return this.userOrGroupField;
			}
			set {
				this.userOrGroupField = value;
			}
		}
	}
}
