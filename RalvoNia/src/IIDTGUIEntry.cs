using System.Windows;

namespace RalvoNia
{
    /// <summary>
    /// The entry of a skin: the class that the .startup file names in the startup assembly.
    /// </summary>
    public interface IIDTGUIEntry
    {
        /// <summary>
        /// Handles the arguments of a start, or of a second start handed over to this one.
        /// </summary>
        void ProcessCommandLine(string[] args);

        /// <summary>
        /// The skin's own navigation nodes and resources, used where the external navigation
        /// file has none.
        /// </summary>
        GUIConfiguration InitDefaultGUIConfiguration();

        void InitResource(Application application);

        void BeginSplash();

        void EndSplash();
    }
}
