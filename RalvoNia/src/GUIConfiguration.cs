using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace RalvoNia
{
    /// <summary>
    /// The navigation nodes and resource nodes of a skin. The external navigation file holds
    /// them as XML:
    /// &lt;GUIConfiguration&gt;
    ///   &lt;Navigation&gt;&lt;Object Key="StartupPage" ClassName="RalvoNia.HP.HPLayout"/&gt;&lt;/Navigation&gt;
    ///   &lt;Resources&gt;
    ///     &lt;Embed AssemblyName="PRIVEVEX" FileName="Resources/HPResources.xaml"/&gt;
    ///     &lt;External FilePath="Skin.xaml" PathKind="Relative"/&gt;
    ///   &lt;/Resources&gt;
    /// &lt;/GUIConfiguration&gt;
    /// A file without a Resources element has no resource nodes (null), so the skin's own are
    /// used.
    /// </summary>
    public class GUIConfiguration
    {
        public GUIConfiguration()
        {
            NavigationNodeCollection = new NavigationNodeCollection();
        }

        public NavigationNodeCollection NavigationNodeCollection { get; private set; }

        public ResourceNodeCollection ResourceNodeCollection { get; set; }

        /// <summary>
        /// Reads a navigation file; a node of a kind it does not know is a FormatException.
        /// </summary>
        public static GUIConfiguration FromFile(string path)
        {
            XElement root = XElement.Load(path);
            GUIConfiguration configuration = new GUIConfiguration();
            XElement navigation = root.Element("Navigation");
            if (navigation != null)
            {
                foreach (XElement node in navigation.Elements())
                {
                    if (node.Name != "Object")
                        throw new FormatException("Unknown navigation node: " + node.Name);
                    configuration.NavigationNodeCollection.Add(new ObjectNode((string)node.Attribute("Key"), (string)node.Attribute("ClassName")));
                }
            }
            XElement resources = root.Element("Resources");
            if (resources != null)
            {
                configuration.ResourceNodeCollection = new ResourceNodeCollection();
                foreach (XElement node in resources.Elements())
                {
                    if (node.Name == "Embed")
                        configuration.ResourceNodeCollection.Add(new EmbedResourceNode((string)node.Attribute("AssemblyName"), (string)node.Attribute("FileName")));
                    else if (node.Name == "External")
                        configuration.ResourceNodeCollection.Add(new ExternalResourceNode((string)node.Attribute("FilePath"), (UriKind)Enum.Parse(typeof(UriKind), (string)node.Attribute("PathKind") ?? "RelativeOrAbsolute")));
                    else
                        throw new FormatException("Unknown resource node: " + node.Name);
                }
            }
            return configuration;
        }
    }

    /// <summary>
    /// A page or part of the panel, found by its key.
    /// </summary>
    public abstract class NavigationNode
    {
        protected NavigationNode(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }

    /// <summary>
    /// A navigation node whose object is an instance of a class of the startup assembly.
    /// </summary>
    public class ObjectNode : NavigationNode
    {
        public ObjectNode(string key, string className) : base(key)
        {
            ClassName = className;
        }

        public string ClassName { get; set; }
    }

    public class NavigationNodeCollection : ObservableCollection<NavigationNode>
    {
        /// <summary>
        /// The node of that key, or null.
        /// </summary>
        public NavigationNode FindNavigationNode(string key)
        {
            return this.FirstOrDefault(n => n.Key == key);
        }
    }

    /// <summary>
    /// A resource dictionary to merge into the application's resources.
    /// </summary>
    public abstract class ResourceNode
    {
    }

    /// <summary>
    /// A resource dictionary compiled into an assembly.
    /// </summary>
    public class EmbedResourceNode : ResourceNode
    {
        public EmbedResourceNode(string assemblyName, string fileName)
        {
            AssemblyName = assemblyName;
            FileName = fileName;
        }

        public string AssemblyName { get; private set; }

        public string FileName { get; private set; }
    }

    /// <summary>
    /// A resource dictionary in a loose XAML file; a relative path is taken from the program's
    /// folder.
    /// </summary>
    public class ExternalResourceNode : ResourceNode
    {
        public ExternalResourceNode(string filePath, UriKind pathKind)
        {
            FilePath = filePath;
            PathKind = pathKind;
        }

        public string FilePath { get; private set; }

        public UriKind PathKind { get; private set; }
    }

    public class ResourceNodeCollection : Collection<ResourceNode>
    {
    }
}
