namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
	[System.Xml.Serialization.XmlRootAttribute("DiskSection", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
	public class DiskSection_Type : Section_Type {
		
		private VirtualDiskDesc_Type[] diskField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Disk")]
		public VirtualDiskDesc_Type[] Disk {
			get {
				return this.diskField;
			}
			set {
				this.diskField = value;
			}
		}
	}
}
