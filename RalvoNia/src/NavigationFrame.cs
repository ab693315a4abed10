using System.Windows.Controls;

namespace RalvoNia
{
    /// <summary>
    /// A frame that shows the object of a navigation key.
    /// </summary>
    public class NavigationFrame : Frame
    {
        public NavigationFrame()
        {
            NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden;
        }

        /// <summary>
        /// The navigation key of the object this frame shows.
        /// </summary>
        public string NavigationKey { get; set; }

        public object GetTargetContentByKey()
        {
            return NavigationManager.Instance.GetNavigationObject(NavigationKey);
        }
    }
}
