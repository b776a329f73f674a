namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/cim-schema/2/CIM_ResourceAllocationSettingData")]
	public class RASD_Type {
		
		private cimString addressField;
		
		private cimString addressOnParentField;
		
		private cimString allocationUnitsField;
		
		private cimString[] connectionField;
		
		private cimString elementNameField;
		
		private cimString[] hostResourceField;
		
		private cimString instanceIDField;
		
		private cimUnsignedLong limitField;
		
		private cimString parentField;
		
		private cimUnsignedLong reservationField;
		
		private cimString resourceSubTypeField;
		
		private ResourceType resourceTypeField;
		
		private cimUnsignedLong virtualQuantityField;
		
		private cimUnsignedInt weightField;
		
		private System.Xml.XmlElement[] anyField;
		
		/// <remarks/>
		public cimString Address {
			get {
				return this.addressField;
			}
			set {
				this.addressField = value;
			}
		}
		
		/// <remarks/>
		public cimString AddressOnParent {
			get {
				return this.addressOnParentField;
			}
			set {
				this.addressOnParentField = value;
			}
		}
		
		/// <remarks/>
		public cimString AllocationUnits {
			get {
				return this.allocationUnitsField;
			}
			set {
				this.allocationUnitsField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Connection")]
		public cimString[] Connection {
			get {
				return this.connectionField;
			}
			set {
				this.connectionField = value;
			}
		}
		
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
		[System.Xml.Serialization.XmlElementAttribute("HostResource")]
		public cimString[] HostResource {
			get {
				return this.hostResourceField;
			}
			set {
				this.hostResourceField = value;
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
		public cimUnsignedLong Limit {
			get {
				return this.limitField;
			}
			set {
				this.limitField = value;
			}
		}
		
		/// <remarks/>
		public cimString Parent {
			get {
				return this.parentField;
			}
			set {
				this.parentField = value;
			}
		}
		
		/// <remarks/>
		public cimUnsignedLong Reservation {
			get {
				return this.reservationField;
			}
			set {
				this.reservationField = value;
			}
		}
		
		/// <remarks/>
		public cimString ResourceSubType {
			get {
				return this.resourceSubTypeField;
			}
			set {
				this.resourceSubTypeField = value;
			}
		}
		
		/// <remarks/>
		public ResourceType ResourceType {
			get {
				return this.resourceTypeField;
			}
			set {
				this.resourceTypeField = value;
			}
		}
		
		/// <remarks/>
		public cimUnsignedLong VirtualQuantity {
			get {
				return this.virtualQuantityField;
			}
			set {
				this.virtualQuantityField = value;
			}
		}
		
		/// <remarks/>
		public cimUnsignedInt Weight {
			get {
				return this.weightField;
			}
			set {
				this.weightField = value;
			}
		}
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAnyElementAttribute()]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
	}
}
