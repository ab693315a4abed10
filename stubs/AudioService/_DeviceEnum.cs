// Stand-in for the audio service's device list object (IDeviceEnum), which this machine lacks:
// it answers from the hardware description that Hardware.cs loads. A value is an attribute of the
// endpoint or port element; the setters change it in memory. SetJackPresence lets a caller plug a
// jack in or pull it out, as a user would; SetSpeakerConfig switches an endpoint's speakers.
using System;
using System.Linq;
using System.Xml.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _DeviceEnum : IDeviceEnum
    {
        int IDeviceEnum.GetDeviceHandles(out object handles)
        {
            handles = Hardware.Root.Elements("endpoint").Select(e => (int)e.Attribute("handle")).ToArray();
            return Hardware.S_OK;
        }

        int IDeviceEnum.GetDeviceValue(int hDevice, string valueName, out object valueData)
        {
            XAttribute attribute = Hardware.Endpoint(hDevice) == null ? null : Hardware.Endpoint(hDevice).Attribute(valueName);
            valueData = attribute == null ? null : attribute.Value;
            return attribute == null ? Hardware.E_NOTFOUND : Hardware.S_OK;
        }

        int IDeviceEnum.GetPortIds(int hDevice, out object portIds)
        {
            XElement endpoint = Hardware.Endpoint(hDevice);
            portIds = endpoint == null ? new uint[0] : endpoint.Elements("port").Select(p => (uint)p.Attribute("id")).ToArray();
            return endpoint == null ? Hardware.E_NOTFOUND : Hardware.S_OK;
        }

        int IDeviceEnum.GetPortValue(int hDevice, uint portId, string valueName, out object valueData)
        {
            XElement port = Hardware.Port(hDevice, portId);
            XAttribute attribute = port == null ? null : port.Attribute(valueName);
            valueData = attribute == null ? null : attribute.Value;
            return attribute == null ? Hardware.E_NOTFOUND : Hardware.S_OK;
        }

        int IDeviceEnum.SetPortValue(int hDevice, uint portId, string valueName, object valueData)
        {
            XElement port = Hardware.Port(hDevice, portId);
            if (port == null)
                return Hardware.E_NOTFOUND;
            port.SetAttributeValue(valueName, Convert.ToString(valueData));
            Hardware.Changed();
            return Hardware.S_OK;
        }

        int IDeviceEnum.GetPortMapLayout(out string layoutXml)
        {
            XElement layout = Hardware.Root.Element("portmap");
            layoutXml = layout == null ? "" : layout.ToString();
            return layout == null ? Hardware.E_NOTFOUND : Hardware.S_OK;
        }

        /// <summary>
        /// Plugs a jack in or pulls it out; the driver then tells its listeners.
        /// </summary>
        public static void SetJackPresence(int hDevice, uint portId, bool present)
        {
            ((IDeviceEnum)new _DeviceEnum()).SetPortValue(hDevice, portId, "presence", present ? "1" : "0");
        }

        /// <summary>
        /// Switches the speaker configuration the driver runs on an endpoint; the driver then
        /// tells its listeners.
        /// </summary>
        public static void SetSpeakerConfig(int hDevice, int config)
        {
            Hardware.Endpoint(hDevice).SetAttributeValue("speakerConfig", config);
            Hardware.Changed();
        }
    }
}
