namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute("CapabilityProfileSection", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class CapabilityProfileSection_Type : Section_Type {
		
		private CapabilityProfile[] capabilityProfileField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("CapabilityProfile")]
		public CapabilityProfile[] CapabilityProfile {
			get {
				return this.capabilityProfileField;
			}
			set {
				this.capabilityProfileField = value;
			}
		}
	}
}
