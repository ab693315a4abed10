/*
 * Describes one pin by reading its values from the driver by name through IDeviceEnum, each time a
 * property is read, and turning each string into a number, enum or flag. A failed read or a value
 * that does not parse gives that property's fallback. Presence is the only value kept between
 * reads, in _LastPresence, so that CheckJackSense, which the enumerator calls for every port after
 * a driver notification, can raise JackSenseChanged only on a change. Setting DeviceType writes
 * the type's name back through SetPortValue.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    /// <summary>
    /// One pin of an endpoint, as the driver reports it. JackSenseChanged is raised when a jack is
    /// plugged in or pulled out.
    /// </summary>
    public class ZALNORIAPort
    {
        private IDeviceEnum _DeviceEnum;
        private bool _LastPresence;

        public event EventHandler JackSenseChanged;

        internal ZALNORIAPort(ZALNORIADevice device, IDeviceEnum deviceEnum, uint id)
        {
            this.Device = device;
            this._DeviceEnum = deviceEnum;
            this.ID = id;
            // Device and _DeviceEnum must already be set, because JackPresence reads through them.
            // A jack plugged in at creation is taken as the starting state, so it raises no event
            // later.
            this._LastPresence = JackPresence;
        }

        private string GetValue(string valueName)
        {
            object value;
            // A nonzero result or a null value both become "", which no parser below accepts, so
            // each property falls back to its default; for example, a missing "sequence" gives 0.
            if (_DeviceEnum.GetPortValue(Device.DeviceHandle, ID, valueName, out value) != 0 || value == null)
                return "";
            return Convert.ToString(value);
        }

        private static T ToEnum<T>(string value, T defaultValue) where T : struct
        {
            // On failure, including on "", this returns defaultValue.
            T result;
            return Enum.TryParse(value, out result) ? result : defaultValue;
        }

        /// <summary>
        /// Called when the driver reports a change; raises JackSenseChanged only when the
        /// presence differs from the last one seen.
        /// </summary>
        internal void CheckJackSense()
        {
            bool presence = JackPresence;
            // A notification about some other change, such as a new default device, leaves
            // presence unchanged and raises nothing.
            if (presence == _LastPresence)
                return;
            _LastPresence = presence;
            EventHandler handler = JackSenseChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        internal ZALNORIADevice Device { get; private set; }

        public uint ID { get; private set; }

        /// <summary>
        /// The HDA association of the pin; the ports of one endpoint share it.
        /// </summary>
        internal uint Association
        {
            get { uint value; return uint.TryParse(GetValue("association"), out value) ? value : 0; }
        }

        public EIDTDeviceType DeviceType
        {
            get { return ToEnum(GetValue("deviceType"), EIDTDeviceType.DEVICEPART_UNKNOWN); }
            // The name written here is the same form ToEnum parses when DeviceType is read back.
            internal set { _DeviceEnum.SetPortValue(Device.DeviceHandle, ID, "deviceType", value.ToString()); }
        }

        public ReadOnlyCollection<EIDTDeviceType> PossibleDeviceTypes
        {
            get
            {
                // The value is a space-separated list: "DEVICEPART_HEADPHONE foo" gives HEADPHONE
                // and UNKNOWN, and "" gives an empty list because empty entries are dropped.
                return new ReadOnlyCollection<EIDTDeviceType>(GetValue("possible")
                    .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(t => ToEnum(t, EIDTDeviceType.DEVICEPART_UNKNOWN)).ToList());
            }
        }

        public byte JackSequence
        {
            get { byte value; return byte.TryParse(GetValue("sequence"), out value) ? value : (byte)0; }
        }

        /// <summary>
        /// The string ID that names the port's current device type.
        /// </summary>
        public string DeviceTypeNameLocId
        {
            get
            {
                switch (DeviceType)
                {
                    case EIDTDeviceType.DEVICEPART_HEADPHONE:
                        return "IDS_JACK_HP";
                    case EIDTDeviceType.DEVICEPART_RENDER:
                        return "IDS_SPEAKER_BOX";
                    case EIDTDeviceType.DEVICEPART_MICROPHONE:
                        return "IDS_JACK_MIC";
                    case EIDTDeviceType.DEVICEPART_LINEIN:
                        return "IDS_JACK_LINEIN";
                    default:
                        return "IDS_JACK_UNKNOWN";
                }
            }
        }

        public EIDTJackConnector JackConnType
        {
            get { return ToEnum(GetValue("connector"), EIDTJackConnector.ZALNORIA_JACK_CONN_UNKNOWN); }
        }

        public EIDTJackType JackType
        {
            get { return ToEnum(GetValue("jackType"), EIDTJackType.ZALNORIA_JACK_TYPE_DISABLED); }
        }

        internal EIDTJackColor JackColor
        {
            get { return ToEnum(GetValue("color"), EIDTJackColor.ZALNORIA_COLOR_UNKNOWN); }
        }

        public bool JackPresence
        {
            // Only the exact string "1" counts as plugged in; a failed read means absent.
            get { return GetValue("presence") == "1"; }
        }
    }
}
