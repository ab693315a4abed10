// Stand-in for the audio service's device list object (IDeviceEnum), which this machine lacks:
// it answers from the hardware description that Hardware.cs loads. A value is an attribute of the
// endpoint or port element; SetPortValue changes it in memory.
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
            return Hardware.S_OK;
        }
    }
}
