using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Markup;

namespace RalvoNia
{
    /// <summary>
    /// Finds the objects of the navigation keys: the node in the external navigation file, else
    /// the skin's embedded one. An object node's class is created from the startup assembly once
    /// and kept.
    /// </summary>
    public class NavigationManager
    {
        private static NavigationManager instance = new NavigationManager();
        private Dictionary<string, object> objects = new Dictionary<string, object>();

        public static NavigationManager Instance
        {
            get { return instance; }
        }

        public Assembly StartupAssembly { get; set; }

        private static NavigationNode FindNode(NavigationNodeCollection nodes, string key)
        {
            return nodes == null ? null : nodes.FindNavigationNode(key);
        }

        /// <summary>
        /// The object of the key, or null when no node has that key.
        /// </summary>
        public object GetNavigationObject(string key)
        {
            NavigationNode node = FindNode(ObjectProvider.Instance.NavigationNodeCollection, key) ?? FindNode(ObjectProvider.Instance.DefaultNavigationCollection, key);
            ObjectNode objectNode = node as ObjectNode;
            if (objectNode == null)
                return null;
            // Objects are kept by class, so a node whose class changes gets an object of the new
            // class.
            object navigationObject;
            if (!objects.TryGetValue(objectNode.ClassName, out navigationObject))
            {
                navigationObject = StartupAssembly.CreateInstance(objectNode.ClassName);
                objects[objectNode.ClassName] = navigationObject;
            }
            return navigationObject;
        }

        /// <summary>
        /// Loads a loose XAML file; a relative path is taken from the program's folder.
        /// </summary>
        public object LoadXaml(string path, UriKind pathKind)
        {
            string fullPath = path;
            if (pathKind != UriKind.Absolute && !Path.IsPathRooted(path))
                fullPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), path);
            using (FileStream stream = File.OpenRead(fullPath))
            {
                return XamlReader.Load(stream);
            }
        }
    }
}
