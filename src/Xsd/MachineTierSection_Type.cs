namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
	[System.Xml.Serialization.XmlRootAttribute("MachineTierSection", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
	public class MachineTierSection_Type : Section_Type {
		
		private string descriptionField;
		
		private int defaultInstanceCountField;

		private int minimumInstanceCountField;

		private int maximumInstanceCountField;

		private int numberOfUpgradeDomainsField;

		private LoadBalancerTemplate[] loadBalancerTemplateField;

		private bool blockAutomaticMigrationField;
		
		/// <remarks/>
		public string Description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		/// <remarks/>
		public int DefaultInstanceCount {
			get {
				return this.defaultInstanceCountField;
			}
			set {
				this.defaultInstanceCountField = value;
			}
		}
		
		/// <remarks/>
		public int MinimumInstanceCount {
			get {
				return this.minimumInstanceCountField;
			}
			set {
				this.minimumInstanceCountField = value;
			}
		}
		
		/// <remarks/>
		public int MaximumInstanceCount {
			get {
				return this.maximumInstanceCountField;
			}
			set {
				this.maximumInstanceCountField = value;
			}
		}
		
		/// <remarks/>
		public int NumberOfUpgradeDomains {
			get {
				return this.numberOfUpgradeDomainsField;
			}
			set {
				this.numberOfUpgradeDomainsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("LoadBalancerTemplate")]
		public LoadBalancerTemplate[] LoadBalancerTemplate {
			get {
				return this.loadBalancerTemplateField;
			}
			set {
				this.loadBalancerTemplateField = value;
			}
		}
		
		/// <remarks/>
		public bool BlockAutomaticMigration {
			get {
				return this.blockAutomaticMigrationField;
			}
			set {
				this.blockAutomaticMigrationField = value;
			}
		}
	}
}
