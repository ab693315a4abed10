using System;
using System.Runtime.InteropServices;

namespace IDTSTLangAPI
{
    /// <summary>
    /// The vendor's string localisation library: the text of a string ID in the chosen
    /// language. Where the library is missing the calls throw, and the callers keep their English
    /// text.
    /// </summary>
    public static class STLangInterface
    {
        /// <summary>
        /// Copies the text of the string ID (UTF-16, as in key) into buffer, UTF-16 and
        /// NUL-ended, at most bufferSize bytes.
        /// </summary>
        [DllImport("IDTSTLang.dll")]
        public static extern int STLocalizeBuffer(byte[] key, [Out] byte[] buffer, int bufferSize);

        [DllImport("IDTSTLang.dll")]
        public static extern int STLocalizeSetLangID(short langId);
    }
}
