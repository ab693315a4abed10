using System.Globalization;
using System.Windows.Data;

namespace RalvoNia
{
    /// <summary>
    /// The user's interface language, as the string table's node for it: "LANGUAGE/X" and the
    /// language ID in hex, "LANGUAGE/X409" for US English. Creating it points the string
    /// provider at that node.
    /// </summary>
    public class UISetting
    {
        public UISetting()
        {
            Language = "LANGUAGE/X" + CultureInfo.CurrentUICulture.LCID.ToString("X3");
            XmlDataProvider provider = ObjectProvider.Instance.StringProvider;
            if (provider != null)
                provider.XPath = Language;
        }

        public string Language { get; set; }
    }
}
