// Stand-in for the audio service's Speex object (ISpeex), which this machine lacks. After Init it
// keeps the noise suppression and echo cancellation switches of that endpoint as the speexNS and
// speexAEC attributes of the endpoint in the hardware description. Slots that nothing calls
// return E_NOTIMPL.
using System;
using System.Xml.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _Speex : ISpeex
    {
        private XElement endpoint;

        private int Get(string name, out uint value)
        {
            value = (endpoint != null && (string)endpoint.Attribute(name) == "1") ? 1u : 0u;
            return endpoint == null ? Hardware.E_FAIL : Hardware.S_OK;
        }

        private int Put(string name, uint value)
        {
            if (endpoint == null)
                return Hardware.E_FAIL;
            endpoint.SetAttributeValue(name, value != 0 ? "1" : "0");
            return Hardware.S_OK;
        }

        int ISpeex.Init(int hDevice)
        {
            endpoint = Hardware.Endpoint(hDevice);
            return endpoint == null ? Hardware.E_NOTFOUND : Hardware.S_OK;
        }

        int ISpeex.get_NSEnable(out uint nNsEnable) { return Get("speexNS", out nNsEnable); }
        int ISpeex.put_NSEnable(uint nNsEnable) { return Put("speexNS", nNsEnable); }
        int ISpeex.get_AECEnable(out uint nAECEnable) { return Get("speexAEC", out nAECEnable); }
        int ISpeex.put_AECEnable(uint nAECEnable) { return Put("speexAEC", nAECEnable); }

        int ISpeex.GetTypeInfoCount() { return Hardware.E_NOTIMPL; }
        int ISpeex.GetTypeInfo() { return Hardware.E_NOTIMPL; }
        int ISpeex.GetIDsOfNames() { return Hardware.E_NOTIMPL; }
        int ISpeex.Invoke() { return Hardware.E_NOTIMPL; }
        int ISpeex.get_RefEnable(out uint nRefEnable) { nRefEnable = 0; return Hardware.E_NOTIMPL; }
        int ISpeex.put_RefEnable(uint nRefEnable) { return Hardware.E_NOTIMPL; }
        int ISpeex.get_RefDelay() { return Hardware.E_NOTIMPL; }
        int ISpeex.put_RefDelay() { return Hardware.E_NOTIMPL; }
        int ISpeex.get_AECDebug() { return Hardware.E_NOTIMPL; }
        int ISpeex.put_AECDebug() { return Hardware.E_NOTIMPL; }
        int ISpeex.get_AECSampleRate() { return Hardware.E_NOTIMPL; }
        int ISpeex.put_AECSampleRate() { return Hardware.E_NOTIMPL; }
    }
}
