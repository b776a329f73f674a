namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_VirtualSystemSettingData")]
	public class VSSD_Type {
		
		private cimString elementNameField;
		
		private cimString instanceIDField;
		
		private cimString virtualSystemTypeField;
		
		/// <remarks/>
		public cimString ElementName {
			get {
				return this.elementNameField;
			}
			set {
				this.elementNameField = value;
			}
		}
		
		/// <remarks/>
		public cimString InstanceID {
			get {
				return this.instanceIDField;
			}
			set {
				this.instanceIDField = value;
			}
		}
		
		/// <remarks/>
		public cimString VirtualSystemType {
			get {
				return this.virtualSystemTypeField;
			}
			set {
				this.virtualSystemTypeField = value;
			}
		}
	}
}
