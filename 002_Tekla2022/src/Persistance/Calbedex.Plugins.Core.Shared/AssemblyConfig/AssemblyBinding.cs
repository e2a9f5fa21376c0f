/*
 * Provides XmlSerializer classes for the assembly binding part of a .NET configuration file. They
 * follow the nesting root, configuration, runtime, assemblyBinding, dependentAssembly, and then
 * assemblyIdentity and bindingRedirect. The elements from assemblyBinding downward use the
 * urn:schemas-microsoft-com:asm.v1 namespace, while configuration and runtime are unqualified, as
 * in standard config files. Only name, publicKeyToken and newVersion are mapped; XmlSerializer
 * skips other attributes, such as oldVersion or culture, when reading by default.
 */
namespace Calbedex.Plugins.Core.Shared.AssemblyConfig
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;

    [ComVisible(true)]
    [XmlRoot(ElementName = "assemblyBinding", Namespace = "urn:schemas-microsoft-com:asm.v1")]
    public class AssemblyBinding
    {
        /// <summary>
        /// Each dependentAssembly child becomes one list entry, so a file that redirects several
        /// assemblies yields several entries.
        /// </summary>
        [XmlElement(ElementName = "dependentAssembly", Namespace = "urn:schemas-microsoft-com:asm.v1")]
        public List<DependentAssembly> DependentAssembly { get; set; }
    }

    [ComVisible(true)]
    [XmlRoot(ElementName = "assemblyIdentity", Namespace = "urn:schemas-microsoft-com:asm.v1")]
    public class AssemblyIdentity
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        
        [XmlAttribute(AttributeName = "publicKeyToken")]
        public string PublicKeyToken { get; set; }
    }
    
    [ComVisible(true)]
    [XmlRoot(ElementName = "bindingRedirect", Namespace = "urn:schemas-microsoft-com:asm.v1")]
    public class BindingRedirect
    {
        /// <summary>
        /// Only the target version is kept; the oldVersion range the redirect applies to is not
        /// mapped.
        /// </summary>
        [XmlAttribute(AttributeName = "newVersion")]
        public string NewVersion { get; set; }
    }
    
    [ComVisible(true)]
    [XmlRoot(ElementName = "configuration")]
    public class Configuration
    {
        [XmlElement(ElementName = "runtime")]
        public Runtime Runtime { get; set; }
    }

    [ComVisible(true)]
    [XmlRoot(ElementName = "dependentAssembly", Namespace = "urn:schemas-microsoft-com:asm.v1")]
    public class DependentAssembly
    {
        [XmlElement(ElementName = "assemblyIdentity", Namespace = "urn:schemas-microsoft-com:asm.v1")]
        public AssemblyIdentity AssemblyIdentity { get; set; }
        
        [XmlElement(ElementName = "bindingRedirect", Namespace = "urn:schemas-microsoft-com:asm.v1")]
        public BindingRedirect BindingRedirect { get; set; }
    }

    [ComVisible(true)]
    [XmlRoot(ElementName = "root")]
    public class Root
    {
        /// <summary>
        /// Wrapper element named root that holds any number of configuration elements.
        /// </summary>
        [XmlElement(ElementName = "configuration")]
        public List<Configuration> Configuration { get; set; }
    }

    [ComVisible(true)]
    [XmlRoot(ElementName = "runtime")]
    public class Runtime
    {
        /// <summary>
        /// Each assemblyBinding element under runtime becomes one list item.
        /// </summary>
        [XmlElement(ElementName = "assemblyBinding", Namespace = "urn:schemas-microsoft-com:asm.v1")]
        public List<AssemblyBinding> AssemblyBindings { get; set; }
    }

}
