/*
 * XML serialization model for a runtime assembly-binding section: a root element holds
 * configuration elements, each configuration holds a runtime element, and runtime holds
 * assemblyBinding lists of dependentAssembly entries. Each entry pairs an assembly identity (name
 * and public key token) with a binding redirect's newVersion. XmlSerializer matches elements and
 * attributes by the names given in the attributes. Everything from assemblyBinding down must be in
 * the urn:schemas-microsoft-com:asm.v1 namespace to bind.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Calbedex.Plugins.Core.Shared.AssemblyConfig
{
    [XmlRoot(ElementName = "configuration")]
    [ComVisible(true)]
    public class Configuration
    {
        [XmlElement(ElementName = "runtime")] public Runtime Runtime { get; set; }
    }

    [XmlRoot(ElementName = "root")]
    [ComVisible(true)]
    public class Root
    {
        /// <summary>
        /// Each repeated configuration element under root becomes one entry in this list.
        /// </summary>
        [XmlElement(ElementName = "configuration")]
        public List<Configuration> Configuration { get; set; }
    }

    [XmlRoot(ElementName = "runtime")]
    [ComVisible(true)]
    public class Runtime
    {
        /// <summary>
        /// The namespace must match: an assemblyBinding element without this xmlns is not bound to
        /// this property.
        /// </summary>
        [XmlElement(ElementName = "assemblyBinding", Namespace = "urn:schemas-microsoft-com:asm.v1")]
        public List<AssemblyBinding> AssemblyBindings { get; set; }
    }

    [XmlRoot(ElementName = "assemblyBinding", Namespace = "urn:schemas-microsoft-com:asm.v1")]
    [ComVisible(true)]
    public class AssemblyBinding
    {
        [XmlElement(ElementName = "dependentAssembly", Namespace = "urn:schemas-microsoft-com:asm.v1")]
        public List<DependentAssembly> DependentAssembly { get; set; }
    }

    [XmlRoot(ElementName = "dependentAssembly", Namespace = "urn:schemas-microsoft-com:asm.v1")]
    [ComVisible(true)]
    public class DependentAssembly
    {
        [XmlElement(ElementName = "assemblyIdentity", Namespace = "urn:schemas-microsoft-com:asm.v1")]
        public AssemblyIdentity AssemblyIdentity { get; set; }

        /// <summary>
        /// When a dependentAssembly has no bindingRedirect child, this stays null.
        /// </summary>
        [XmlElement(ElementName = "bindingRedirect", Namespace = "urn:schemas-microsoft-com:asm.v1")]
        public BindingRedirect BindingRedirect { get; set; }
    }

    [XmlRoot(ElementName = "assemblyIdentity", Namespace = "urn:schemas-microsoft-com:asm.v1")]
    [ComVisible(true)]
    public class AssemblyIdentity
    {
        [XmlAttribute(AttributeName = "name")] public string Name { get; set; }

        [XmlAttribute(AttributeName = "publicKeyToken")]
        public string PublicKeyToken { get; set; }
    }

    [XmlRoot(ElementName = "bindingRedirect", Namespace = "urn:schemas-microsoft-com:asm.v1")]
    [ComVisible(true)]
    public class BindingRedirect
    {
        /// <summary>
        /// The version is kept as the raw attribute text and is not parsed or validated.
        /// </summary>
        [XmlAttribute(AttributeName = "newVersion")]
        public string NewVersion { get; set; }
    }
}
