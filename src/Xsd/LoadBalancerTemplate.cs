namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class LoadBalancerTemplate {
		
		private string loadBalancerConfigurationIdField;
		
		private string networkAdapterIdField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string loadBalancerConfigurationId {
			get {
				return this.loadBalancerConfigurationIdField;
			}
			set {
				this.loadBalancerConfigurationIdField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string networkAdapterId {
			get {
				return this.networkAdapterIdField;
			}
			set {
				this.networkAdapterIdField = value;
			}
		}
	}
}
