#pragma warning disable 1591

namespace Microsoft.SystemCenter.VirtualMachineManager.OVFTool.Xsd {
    
    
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
    [System.Xml.Serialization.XmlRootAttribute("SQLAuthenticationType", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
    public enum SQLAuthenticationType {
        
        /// <remarks/>
        WindowsAuthentication,
        
        /// <remarks/>
        SQLServerAuthentication,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
    [System.Xml.Serialization.XmlRootAttribute("SQLScriptType", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
    public enum SQLScriptCommandType {
        
        /// <remarks/>
        PreInstall,
        
        /// <remarks/>
        PostInstall,
        
        /// <remarks/>
        PreUninstall,
        
        /// <remarks/>
        PostUninstall,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
    public enum ScriptCommandType {
        
        /// <remarks/>
        PreInstall,
        
        /// <remarks/>
        PostInstall,
        
        /// <remarks/>
        PreUninstall,
        
        /// <remarks/>
        PostUninstall,
        
        /// <remarks/>
        PreService,
        
        /// <remarks/>
        PostService,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst")]
    [System.Xml.Serialization.XmlRootAttribute("ErrorPolicy", Namespace="http://www.microsoft.com/schema/vmmst", IsNullable=false)]
    public enum ScriptCommandExecutionPolicyType {
        
        /// <remarks/>
        FailOnMatch,
        
        /// <remarks/>
        IgnoreOnMatch,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst", IncludeInSchema=false)]
    public enum ItemsChoiceType {
        
        /// <remarks/>
        LocalAdminPassword,
        
        /// <remarks/>
        LocalAdminRunAsAccountRef,
        
        /// <remarks/>
        LocalAdminUserName,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.microsoft.com/schema/vmmst", IncludeInSchema=false)]
    public enum Items1ChoiceType {
        
        /// <remarks/>
        DomainAdminRunAsAccountRef,
        
        /// <remarks/>
        DomainUserName,
        
        /// <remarks/>
        DomainUserPassword,
    }
}
#pragma warning restore 1591
