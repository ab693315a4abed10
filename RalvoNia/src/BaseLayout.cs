using System.Windows.Controls;

namespace RalvoNia
{
    /// <summary>
    /// The base of a skin's main layout, the object of the "StartupPage" key that the main
    /// window shows.
    /// </summary>
    public class BaseLayout : UserControl
    {
    }
}
