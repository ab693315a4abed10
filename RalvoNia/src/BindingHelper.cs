/*
 * Hands out WPF bindings from one shared instance: localised text read by XPath from the string
 * provider, the PowerMgr property of the device enumerator, and two-way bindings to the switches
 * of the sound-effect objects passed in. Each call builds a new Binding, so no two controls share
 * one.
 */
using System.Windows.Data;
using TorneMex;

namespace RalvoNia
{
    /// <summary>
    /// Builds the bindings the skin's pages set on their controls.
    /// </summary>
    public class BindingHelper
    {
        private static BindingHelper instance = new BindingHelper();

        public static BindingHelper Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The text of the string ID in the user's language; the binding's XPath is the ID.
        /// </summary>
        public Binding CreateStringBinding(string id)
        {
            // With no Path, the XPath alone picks the text, so the string provider must be XML
            // data with a node named by the ID; an ID with no node leaves the target empty.
            Binding binding = new Binding();
            binding.Source = ObjectProvider.Instance.StringProvider;
            binding.XPath = id;
            return binding;
        }

        public Binding CreatePowerMgr()
        {
            // This binding keeps the default mode, unlike the effect bindings below.
            Binding binding = new Binding("PowerMgr");
            binding.Source = ObjectProvider.Instance.ZALNORIADeviceEnumerator;
            return binding;
        }

        private static Binding CreateTwoWayBinding(object source, string path)
        {
            Binding binding = new Binding(path);
            binding.Source = source;
            // TwoWay makes a toggled control write its switch straight back to the effect object,
            // so a control bound this way needs no click handler.
            binding.Mode = BindingMode.TwoWay;
            return binding;
        }

        public Binding CreateSFPowerBinding(IDTAPOSonicFocus sf) { return CreateTwoWayBinding(sf, "SFPower"); }

        public Binding CreateSFAvPowerBinding(IDTAPOSonicFocus sf) { return CreateTwoWayBinding(sf, "SFAvPower"); }

        public Binding CreateSFMusicBinding(IDTAPOSonicFocus sf) { return CreateTwoWayBinding(sf, "SFMusic"); }

        public Binding CreateSFMovieBinding(IDTAPOSonicFocus sf) { return CreateTwoWayBinding(sf, "SFMovie"); }

        public Binding CreateSFGameBinding(IDTAPOSonicFocus sf) { return CreateTwoWayBinding(sf, "SFGame"); }

        public Binding CreateSFContrastBinding(IDTAPOSonicFocus sf) { return CreateTwoWayBinding(sf, "SFContrast"); }

        public Binding CreateAndreaNCBinding(IDTAPOAndrea andrea) { return CreateTwoWayBinding(andrea, "PureAudio"); }

        public Binding CreateAndreaAECBinding(IDTAPOAndrea andrea) { return CreateTwoWayBinding(andrea, "Speakerphone"); }

        public Binding CreateAndreaBFBinding(IDTAPOAndrea andrea) { return CreateTwoWayBinding(andrea, "MasterBeam"); }

        public Binding CreateAndreaLBFBinding(IDTAPOAndrea andrea) { return CreateTwoWayBinding(andrea, "LightBeam"); }

        public Binding CreateAndreaABFBinding(IDTAPOAndrea andrea) { return CreateTwoWayBinding(andrea, "AggresiveBeam"); }
    }
}
