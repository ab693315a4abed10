// Stand-in for the audio service's hardware preset object (IHWPresetCtrls), which this machine
// lacks. The render jack status is 1 while a headphone port of the hardware description is
// present; pin configurations are the ports' pinConfig attributes; an applied preset is kept as
// the hwPreset and hwPresetPin attributes of the description's root. Slots that nothing calls
// return E_NOTIMPL.
using System;
using System.Linq;
using System.Xml.Linq;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _HWPresetCtrls : IHWPresetCtrls
    {
        private static XElement FirstPort(string deviceType)
        {
            return Hardware.Root.Elements("endpoint").Where(e => (string)e.Attribute("flow") == "render")
                .SelectMany(e => e.Elements("port")).FirstOrDefault(p => (string)p.Attribute("deviceType") == deviceType);
        }

        int IHWPresetCtrls.GetRenderJackStatus(out byte pStatus)
        {
            XElement headphone = FirstPort("DEVICEPART_HEADPHONE");
            pStatus = Hardware.Flag(headphone, "presence") ? (byte)1 : (byte)0;
            return Hardware.S_OK;
        }

        int IHWPresetCtrls.GetPinConfig(out ulong ulPinConfigHP, out ulong ulPinConfigSpeaker)
        {
            XElement headphone = FirstPort("DEVICEPART_HEADPHONE");
            XElement speaker = FirstPort("DEVICEPART_RENDER");
            ulPinConfigHP = headphone == null ? 0 : Convert.ToUInt64((string)headphone.Attribute("pinConfig") ?? "0", 16);
            ulPinConfigSpeaker = speaker == null ? 0 : Convert.ToUInt64((string)speaker.Attribute("pinConfig") ?? "0", 16);
            return Hardware.S_OK;
        }

        int IHWPresetCtrls.ApplyHWPreset(ulong ulPinDefaultConfig, byte PresetNameLength, string presetName)
        {
            if (presetName == null || presetName.Length != PresetNameLength)
                return unchecked((int)0x80070057); // E_INVALIDARG
            Hardware.Root.SetAttributeValue("hwPreset", presetName);
            Hardware.Root.SetAttributeValue("hwPresetPin", ulPinDefaultConfig.ToString("X8"));
            return Hardware.S_OK;
        }

        int IHWPresetCtrls.MuteLED(int bMute) { return Hardware.E_NOTIMPL; }
        int IHWPresetCtrls.RegisterDriverEvent(IntPtr pEventHandle, uint mode) { return Hardware.E_NOTIMPL; }
        int IHWPresetCtrls.UnregisterDriverEvent(IntPtr pEventHandle) { return Hardware.E_NOTIMPL; }
    }
}
