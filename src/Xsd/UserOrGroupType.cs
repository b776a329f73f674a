namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
	public class UserOrGroupType {
		
		private string userNameField;
		
		private string userSIDField;
		
		private string userRoleField;
		
		/// <remarks/>
		public string UserName {
			get {
				return this.userNameField;
			}
			set {
				this.userNameField = value;
			}
		}
		
		/// <remarks/>
		public string UserSID {
			get {
				return this.userSIDField;
			}
			set {
				this.userSIDField = value;
			}
		}
		
		/// <remarks/>
		public string UserRole {
			get {
				return this.userRoleField;
			}
			set {
				this.userRoleField = value;
			}
		}
	}
}
