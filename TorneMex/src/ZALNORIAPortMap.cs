using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;

namespace TorneMex
{
    /// <summary>
    /// The jack panels of the machine and, for each speaker configuration (schema), where each
    /// jack sits and what it can be used as. The layout comes from the driver; SelectedConfig
    /// follows the speaker configuration of the endpoint the layout names.
    /// </summary>
    public class ZALNORIAPortMap : INotifyPropertyChanged
    {
        private ZALNORIADevice _Device;
        private int _SelectedConfig;

        public event PropertyChangedEventHandler PropertyChanged;

        internal ZALNORIAPortMap(ZALNORIADeviceEnumerator portal)
        {
            SchemaConfig = new ObservableCollection<ZALNORIASchemaInfo>();
            PanelPosition = new ObservableCollection<PanelInfo>();

            string layoutXml;
            if (portal.DeviceEnum.GetPortMapLayout(out layoutXml) != 0 || string.IsNullOrEmpty(layoutXml))
                return;
            XElement layout = XElement.Parse(layoutXml);
            _Device = portal.RenderDevices.FirstOrDefault(d => d.DeviceHandle == (int?)layout.Attribute("device"));
            foreach (XElement panel in layout.Elements("panel"))
                PanelPosition.Add(new PanelInfo((string)panel.Attribute("loc"), (int)panel.Attribute("rows"), (int)panel.Attribute("cols")));
            foreach (XElement schema in layout.Elements("schema"))
            {
                ZALNORIASchemaInfo schemaInfo = new ZALNORIASchemaInfo();
                foreach (XElement jack in schema.Elements("jack"))
                {
                    ZALNORIAPort port = portal.Ports.FirstOrDefault(p => p.ID == (uint)jack.Attribute("port"));
                    if (port != null)
                        schemaInfo.Jack.Add(new ZALNORIAJackInfo(port, jack));
                }
                SchemaConfig.Add(schemaInfo);
            }
            _SelectedConfig = SelectedConfig;
        }

        internal void CheckSelectedConfig()
        {
            int selectedConfig = SelectedConfig;
            if (selectedConfig == _SelectedConfig)
                return;
            _SelectedConfig = selectedConfig;
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs("SelectedConfig"));
        }

        /// <summary>
        /// The index of the schema in use.
        /// </summary>
        public int SelectedConfig
        {
            get { return _Device == null ? 0 : _Device.SpeakerConfig.SelectedConfig; }
        }

        public ObservableCollection<ZALNORIASchemaInfo> SchemaConfig { get; private set; }

        public ObservableCollection<PanelInfo> PanelPosition { get; private set; }
    }

    /// <summary>
    /// The jacks of one speaker configuration.
    /// </summary>
    public class ZALNORIASchemaInfo
    {
        internal ZALNORIASchemaInfo()
        {
            Jack = new ObservableCollection<ZALNORIAJackInfo>();
        }

        public ObservableCollection<ZALNORIAJackInfo> Jack { get; private set; }
    }

    /// <summary>
    /// One jack panel: the string ID of its position and the size of its grid.
    /// </summary>
    public class PanelInfo
    {
        internal PanelInfo(string locPanelPosition, int rows, int cols)
        {
            LocPanelPosition = locPanelPosition;
            Rows = rows;
            Cols = cols;
        }

        public string LocPanelPosition { get; private set; }

        public int Rows { get; private set; }

        public int Cols { get; private set; }
    }

    /// <summary>
    /// One jack of a schema: its port, its place on a panel, and the device types it can be used
    /// as (Dev names, DevLocID string IDs, FromLayoutFlag whether the layout offers the choice).
    /// </summary>
    public class ZALNORIAJackInfo
    {
        private ReadOnlyCollection<EIDTDeviceType> _DevTypes;

        internal ZALNORIAJackInfo(ZALNORIAPort port, XElement jack)
        {
            portObj = port;
            Port = (int)port.ID;
            Panel = (int)jack.Attribute("panel");
            Row = (int)jack.Attribute("row");
            Col = (int)jack.Attribute("col");
            Dev = new ReadOnlyCollection<string>(jack.Elements("dev").Select(d => (string)d.Attribute("name")).ToList());
            DevLocID = new ReadOnlyCollection<string>(jack.Elements("dev").Select(d => (string)d.Attribute("loc")).ToList());
            FromLayoutFlag = new ReadOnlyCollection<bool>(jack.Elements("dev").Select(d => (string)d.Attribute("layout") == "1").ToList());
            _DevTypes = new ReadOnlyCollection<EIDTDeviceType>(jack.Elements("dev").Select(d => (EIDTDeviceType)Enum.Parse(typeof(EIDTDeviceType), (string)d.Attribute("type"))).ToList());
        }

        public ZALNORIAPort portObj { get; private set; }

        public int Port { get; private set; }

        public int Panel { get; private set; }

        public int Row { get; private set; }

        public int Col { get; private set; }

        public EIDTJackColor Color
        {
            get { return portObj.JackColor; }
        }

        public ReadOnlyCollection<string> Dev { get; private set; }

        public ReadOnlyCollection<string> DevLocID { get; private set; }

        public ReadOnlyCollection<bool> FromLayoutFlag { get; private set; }

        /// <summary>
        /// The choice that matches the port's device type, -1 when none does. Setting it has the
        /// driver use the port as that choice's device type.
        /// </summary>
        public int DevListSelected
        {
            get { return _DevTypes.IndexOf(portObj.DeviceType); }
            set { portObj.DeviceType = _DevTypes[value]; }
        }
    }
}
