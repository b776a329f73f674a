namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/ovf/envelope/1")]
	[System.Xml.Serialization.XmlRootAttribute("ProductSection", Namespace="http://schemas.dmtf.org/ovf/envelope/1", IsNullable=false)]
	public class ProductSection_Type : Section_Type {
		
		private object[] itemsField;
		
		private string classField;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Property", typeof(ProductSection_TypeProperty))]
		public object[] Items {
			get {
				return this.itemsField;
			}
			set {
				this.itemsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
		public string @class {
			get {
				return this.classField;
			}
			set {
				this.classField = value;
			}
		}
	}
}
