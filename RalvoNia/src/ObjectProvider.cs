/*
 * Gives WPF code and bindings one shared access point for device enumeration, localized strings,
 * value converters, audio-test timing and GUI navigation data. The singleton is not built here but
 * fetched from the application resources under a fixed key, so Application.Current must exist and
 * hold that resource. Instance members create or look up their objects on first use and cache
 * them. The converters are built once, shared by every caller. The two GUI configurations are set
 * only from inside the assembly, and the navigation properties and ChangeNavigationNodeClassName
 * read through the external one.
 */
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Data;
using TorneMex;
using System;

namespace RalvoNia
{
    public class ObjectProvider
    {
        /// <summary>
        /// Stays null until the first getter call that constructs an enumerator without throwing.
        /// </summary>
        ZALNORIADeviceEnumerator deviceEnumerator = null;
        public XmlDataProvider xmlDataProvider = null;
        GUIConfiguration guiConfiguration = null;
        GUIConfiguration embedGUIConfiguration = null;

        public ZALNORIADeviceEnumerator ZALNORIADeviceEnumerator
        {
            get
            {
                // A throwing constructor makes the getter return null and leaves the field null,
                // so each later call tries construction again.
                try
                {
                    if (deviceEnumerator == null) deviceEnumerator = new ZALNORIADeviceEnumerator();
                }
                catch (Exception)
                {
                    return null;
                }
                return deviceEnumerator;
            }
        }

        public XmlDataProvider StringProvider
        {
            get
            {
                // TryFindResource returns null for a missing key, and the as-cast gives null for a
                // resource of another type; in both cases nothing is cached and the lookup repeats
                // on every call.
                if (xmlDataProvider == null)
                {
                    xmlDataProvider = Application.Current.TryFindResource(ObjectNames.StringProvider) as XmlDataProvider;
                }
                return xmlDataProvider;
            }
        }


        private static object locker = new object();
        private static ObjectProvider objectProvider = null;
        public static ObjectProvider Instance
        {
            get
            {
                // The lock serializes the first lookup so concurrent callers cannot race on the
                // check-then-assign. FindResource throws if the key is missing; a resource of
                // another type yields null, which is not cached, so the lookup is retried on the
                // next call.
                lock (locker)
                {
                    if (objectProvider == null)
                    {
                        objectProvider = Application.Current.FindResource(ObjectNames.ObjectProviderInstanceName) as ObjectProvider;
                    }
                    return objectProvider;
                }
            }
        }

        static VisibilityConverter visibilityConverter = null;
        static DefaultCommunicatorConverter defaultCommunicatorConverter = null;
        static DefaultDeviceConverter defaultDeviceConverter = null;
        static BoolReverseConverter boolReverseConverter = null;
        static DefaultDeviceVisibilityConverter defaultDeviceVisibilityConverter = null;
        static DefaultCommunicatorVisibilityConverter defaultCommunicatorVisibilityConverter = null;
        static VolumeConverter volumeConverter = null;
        static Path2VisibilityConverter path2VisibilityConverter = null;
        static BoostVisibilityConverter boostVisibilityConverter = null;
        static BoostEnableConverter boostEnableConverter = null;
        static DeviceVisibilityConverter deviceVisibilityConverter = null;
        static DeviceEnableConverter deviceEnableConverter = null;
        static BoolVisibilityConverter boolVisibilityConverter = null;
        static RadioBoolToIntConverter radioBoolToIntConverter = null;
        static DefaultDeviceItemEnableConverter defaultDeviceItemEnableConverter = null;

        /// <summary>
        /// Runs once, before any static member is first used, so every converter getter returns the
        /// same instance for the life of the program and bindings share one converter object each.
        /// </summary>
        static ObjectProvider()
        {
            visibilityConverter = new VisibilityConverter();
            defaultDeviceConverter = new DefaultDeviceConverter();
            defaultCommunicatorConverter = new DefaultCommunicatorConverter();
            boolReverseConverter = new BoolReverseConverter();
            defaultDeviceVisibilityConverter = new DefaultDeviceVisibilityConverter();
            defaultCommunicatorVisibilityConverter = new DefaultCommunicatorVisibilityConverter();
            volumeConverter = new VolumeConverter();
            path2VisibilityConverter = new Path2VisibilityConverter();
            boostVisibilityConverter = new BoostVisibilityConverter();
            boostEnableConverter = new BoostEnableConverter();
            deviceVisibilityConverter = new DeviceVisibilityConverter();
            deviceEnableConverter = new DeviceEnableConverter();
            boolVisibilityConverter = new BoolVisibilityConverter();
            radioBoolToIntConverter = new RadioBoolToIntConverter();
            defaultDeviceItemEnableConverter = new DefaultDeviceItemEnableConverter();
        }

        public static VisibilityConverter VisibilityConverter
        {
            get { return visibilityConverter; }
        }

        public static DefaultCommunicatorConverter DefaultCommunicatorConverter
        {
            get { return defaultCommunicatorConverter; }
        }

        public static DefaultDeviceConverter DefaultDeviceConverter
        {
            get { return defaultDeviceConverter; }
        }

        public static BoolReverseConverter BoolReverseConverter
        {
            get { return boolReverseConverter; }
        }

        public static DefaultDeviceVisibilityConverter DefaultDeviceVisibilityConverter
        {
            get { return defaultDeviceVisibilityConverter; }
        }

        public static DefaultCommunicatorVisibilityConverter DefaultCommunicatorVisibilityConverter
        {
            get { return defaultCommunicatorVisibilityConverter; }
        }

        public static VolumeConverter VolumeConverter
        {
            get { return volumeConverter; }
        }

        public static Path2VisibilityConverter Path2VisibilityConverter
        {
            get { return path2VisibilityConverter; }
        }
        
        public static BoostVisibilityConverter BoostVisibilityConverter
        {
            get { return boostVisibilityConverter; }
        }
        
        public static BoostEnableConverter BoostEnableConverter
        {
            get { return boostEnableConverter; }
        }

        public static DeviceVisibilityConverter DeviceVisibilityConverter
        {
            get { return deviceVisibilityConverter; }
        }

        public static DeviceEnableConverter DeviceEnableConverter
        {
            get { return deviceEnableConverter; }
        }

        public static BoolVisibilityConverter BoolVisibilityConverter
        {
            get { return boolVisibilityConverter; }
        }

        public static RadioBoolToIntConverter RadioBoolToIntConverter
        {
            get { return radioBoolToIntConverter; }
        }

        public static DefaultDeviceItemEnableConverter DefaultDeviceItemEnableConverter
        {
            get { return defaultDeviceItemEnableConverter; }
        }

        /// <summary>
        /// Both values are set to 2 independently; changing one does not update the other.
        /// </summary>
        static KeyTime audioTestKeyTime = KeyTime.FromTimeSpan(TimeSpan.FromSeconds(2));
        static int audioTestTimeInterval = 2;

        public static KeyTime AudioTestKeyTime
        {
            get { return audioTestKeyTime; }
        }

        public static int AudioTestTimeInterval
        {
            get { return audioTestTimeInterval; }
        }

        public GUIConfiguration ExternalGUIConfiguration
        {
            get { return guiConfiguration; }
            // Only code in this assembly can assign the configuration; until then it and
            // NavigationNodeCollection stay null.
            internal set { guiConfiguration = value; }
        }

        public GUIConfiguration EmbedGUIConfiguration
        {
            get { return embedGUIConfiguration; }
            internal set { embedGUIConfiguration = value; }
        }

        /// <summary>
        /// Returns null while no external configuration is set, rather than throwing.
        /// </summary>
        public NavigationNodeCollection NavigationNodeCollection
        {
            get
            {
                if (guiConfiguration == null) return null;
                return  guiConfiguration.NavigationNodeCollection;
            }
        }

        /// <summary>
        /// Reads from the embedded configuration, separate from the external one, and is null until
        /// EmbedGUIConfiguration is assigned.
        /// </summary>
        public NavigationNodeCollection DefaultNavigationCollection
        {
            get
            {
                if (embedGUIConfiguration == null) return null;
                return  embedGUIConfiguration.NavigationNodeCollection;
            }
        }

        /// <summary>
        /// Finds the node by key in the external navigation collection and, if it is an ObjectNode,
        /// sets its class name. It returns true when such a node exists, even if the name was
        /// already equal, and false when the key is not found or the node is of another kind.
        /// </summary>
        public bool ChangeNavigationNodeClassName(string strNavTargetKey, string strClassName)
        {
            // Requires ExternalGUIConfiguration to be set, since the collection is dereferenced
            // without a null check.
            NavigationNode navNode = this.NavigationNodeCollection.FindNavigationNode(strNavTargetKey);
            if (navNode != null && navNode is ObjectNode)
            {
                ObjectNode objNode = navNode as ObjectNode;
                // An unchanged name skips both the assignment and the remove/add below, so the
                // collection is left untouched.
                if (objNode.ClassName != strClassName)
                {
                    objNode.ClassName = strClassName;

                    // The same node object is removed and added back through the shared Instance
                    // rather than through this object. The two collections are the same only when
                    // this provider is the resource-held singleton.
                    ObjectProvider.Instance.NavigationNodeCollection.Remove(navNode);
                    ObjectProvider.Instance.NavigationNodeCollection.Add(objNode);
                }
                return true;
            }
            return false;
        }
    }
}
