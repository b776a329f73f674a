namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute("SQLProfileSection", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class SQLProfileSection_Type : Section_Type {
		
		private SQLDeployment[] sQLDeploymentField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("SQLDeployment")]
		public SQLDeployment[] SQLDeployment {
			get {
				return this.sQLDeploymentField;
			}
			set {
				this.sQLDeploymentField = value;
			}
		}
	}
}
