#pragma warning disable 1591

namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    using System.Xml.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
    [System.Xml.Serialization.XmlRootAttribute("Type", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
    public enum ApplicationSettingType {
        
        /// <remarks/>
        UNKNOWN,
        
        /// <remarks/>
        NONE,
        
        /// <remarks/>
        STRING,
        
        /// <remarks/>
        MULTI_STRING,
        
        /// <remarks/>
        BINARY,
        
        /// <remarks/>
        DWORD,
        
        /// <remarks/>
        QWORD,
        
        /// <remarks/>
        XML,
        
        /// <remarks/>
        DWORD_BIG_ENDIAN,
        
        /// <remarks/>
        EXPAND_STRING,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
    [System.Xml.Serialization.XmlRootAttribute("UninstallMode", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
    public enum DACUninstallModeType {
        
        /// <remarks/>
        DetachDatabase,
        
        /// <remarks/>
        DropDatabase,
        
        /// <remarks/>
        MakeUnmanaged,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
    [System.Xml.Serialization.XmlRootAttribute("IPv4AddressType", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
    public enum IPAddressType {
        
        /// <remarks/>
        Static,
        
        /// <remarks/>
        Dynamic,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.dmtf.org/wbem/wscim/1/common", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        /// <remarks/>
        CIM_DateTime,
        
        /// <remarks/>
        Date,
        
        /// <remarks/>
        Datetime,
        
        /// <remarks/>
        Interval,
        
        /// <remarks/>
        Time,
    }
}
#pragma warning restore 1591
