using System;
using System.Configuration;
using System.Xml;
using System.IO;

namespace Elrora.Shared {
  /// <summary>
  /// Appconfig settings
  /// </summary>
  public class AppConfigSettings:XmlSettings,IConfigurationSectionHandler {

    /// <summary>
    /// Creates a new AppConfigSettings class.  This class should
    /// be used with the <see cref="SettingsManager"/>.
    /// </summary>
    public AppConfigSettings()
    {}

    /// <summary>
    /// The isolation level.  Must always be Config
    /// </summary>
    public override SettingIsolation Isolation {
      // The setter ignores the value, so this source always reports Config isolation.
      get { return SettingIsolation.Config;}
      set {}
    }

    /// <summary>
    /// Load the appropriate XmlNode for the settings
    /// </summary>
    /// <param name="throwOnError">whether to throw on an error</param>
    /// <returns>the root node</returns>
    protected override XmlNode LoadNode(bool throwOnError) {
      // ProcessConfig hands back the section's XmlNode unchanged, so the cast yields the raw XML.
      // This is null when the section isn't declared.
      XmlNode node=ConfigurationManager.GetSection(Source) as XmlNode;
      if (node==null)
        return null;
      // The section is reloaded from its file, so the returned node belongs to a standalone
      // XmlDocument. It is located again by name under /configuration and is null if the file
      // lacks it.
      string file=GetFilePath(node);
      if (file==null)
        return node;
      XmlDocument doc=new XmlDocument();
      // No external DTDs or entities are fetched while loading.
      doc.XmlResolver=null;
      doc.PreserveWhitespace=true;
      doc.Load(file);
      node=doc.SelectSingleNode("/configuration/"+node.Name);
      return node;
    }

    /// <summary>
    /// Creates the node for this setting. Should set the Xml property
    /// </summary>
    protected override void CreateSettingsNode() {
      XmlDocument doc=new XmlDocument();
      doc.XmlResolver=null;
      // Without a configuration file, a new document is started with only an XML declaration.
      if (File.Exists(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile))
        doc.Load(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
      else
        doc.AppendChild(doc.CreateXmlDeclaration("1.0",null,null));
      XmlNode root=doc.DocumentElement;
      if (root==null) {
        // need to create the configuration root
        root=doc.CreateElement("configuration");
        doc.AppendChild(root);
      }

      string name="Settings";

      XmlNode section=root.SelectSingleNode("configSections");
      if (section==null) {
        // create stuff at the top
        section=doc.CreateElement("configSections");
        // configSections has to be the first child of configuration for the .NET configuration
        // system to accept the file.
        root.InsertBefore(section,root.FirstChild);

      }
      // The section is registered under the same name as the element created below, with this
      // class as its handler, so GetSection returns the node through ProcessConfig.
      XmlNode sub=section.SelectSingleNode(string.Format("section[@name='{0}']",name));
      if (sub==null) {
        sub=doc.CreateElement("section");
        XmlAttribute attrib=doc.CreateAttribute("name");
        attrib.Value=name;
        sub.Attributes.Append(attrib);
        attrib=doc.CreateAttribute("type");
        attrib.Value=TypeHelper.GetNonVersionedAssemblyQualifiedName(typeof(AppConfigSettings));
        sub.Attributes.Append(attrib);
        section.AppendChild(sub);
      }
      // The settings element is appended at the end of configuration when it isn't already there.
      Node=root.SelectSingleNode(name);
      if (Node==null) {
        Node=doc.CreateElement(name);
        root.AppendChild(Node);
      }
    }

    /// <summary>
    /// Gets the file must use
    /// </summary>
    protected override string GetFilePath() {
      return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
    }

    /// <summary>
    /// Gets the file path
    /// </summary>
    /// <param name="node">the node</param>
    /// <returns>the file path</returns>
    private string GetFilePath(XmlNode node) {
      if (node!=null) {
        // see if this thing is "read from file"
        XmlDocument doc=node.OwnerDocument;
        // Documents built by the configuration system expose their source file through
        // IConfigErrorInfo. Anything else falls back to the application's configuration file.
        System.Configuration.Internal.IConfigErrorInfo info=doc as System.Configuration.Internal.IConfigErrorInfo;
        if (info!=null)
          return info.Filename;
      }

      return AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
    }

    /// <summary>
    /// Implementation for the configuration handler
    /// </summary>
    public static object ProcessConfig(object parent,object configContext,XmlNode section) {
      return section;
    }
    /// <summary>
    /// The handler keeps no state, so the interface call just forwards to the static method.
    /// </summary>
    object IConfigurationSectionHandler.Create(object parent,object configContext,XmlNode section) {
      return ProcessConfig(parent,configContext,section);
    }
  }
}
