using System;
using System.Windows;

namespace RalvoNia
{
    public static class GUIHelper
    {
        /// <summary>
        /// Merges the resource dictionary at uri into the application's resources.
        /// </summary>
        public static void LoadResource(string uri)
        {
            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.Source = new Uri(uri, UriKind.Absolute);
            Application.Current.Resources.MergedDictionaries.Add(dictionary);
        }
    }
}
