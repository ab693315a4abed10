// Stand-in for the audio service's endpoint property object (IEndpointPropertyCtrl), which this
// machine lacks. Properties, visibility and the default device are attributes of the endpoint in
// the hardware description (visible, default, or the property's own name); one default device per
// flow serves every role. Each change sets the driver's notification events. Slots that nothing
// calls return E_NOTIMPL.
using System;
using System.Linq;
using System.Xml.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _EndpointPropertyCtrl : IEndpointPropertyCtrl
    {
        private static int Set(int hDevice, string name, object value)
        {
            XElement endpoint = Hardware.Endpoint(hDevice);
            if (endpoint == null)
                return Hardware.E_NOTFOUND;
            endpoint.SetAttributeValue(name, Convert.ToString(value));
            Hardware.Changed();
            return Hardware.S_OK;
        }

        int IEndpointPropertyCtrl.SetDefaultDevice(int hDevice, EIDTRole role)
        {
            XElement endpoint = Hardware.Endpoint(hDevice);
            if (endpoint == null)
                return Hardware.E_NOTFOUND;
            foreach (XElement other in Hardware.Root.Elements("endpoint").Where(e => (string)e.Attribute("flow") == (string)endpoint.Attribute("flow")))
                other.SetAttributeValue("default", other == endpoint ? "1" : "0");
            Hardware.Changed();
            return Hardware.S_OK;
        }

        int IEndpointPropertyCtrl.SetPropKey(int hDevice, ZALNORIA_EEndpointProperty propType, uint modeFlags, string valueName, ref object valueData)
        {
            return Set(hDevice, valueName, valueData);
        }

        int IEndpointPropertyCtrl.SetEndpointVisibility(int hDevice, uint modeFlags, uint enableEndpoint)
        {
            return Set(hDevice, "visible", enableEndpoint != 0 ? 1 : 0);
        }

        int IEndpointPropertyCtrl.GetPropKey(int hDevice, ZALNORIA_EEndpointProperty propType, uint modeFlags, string valueName, out object valueData) { valueData = null; return Hardware.E_NOTIMPL; }
        int IEndpointPropertyCtrl.SetVendorHdmiAsDefaultDevice() { return Hardware.E_NOTIMPL; }
    }
}
