// Stand-in for the audio service's SKPI store (ISkpiStorageCtrl), which this machine lacks: the
// values of the effects, per endpoint and effect. They live in the current user's registry under
// Software\ZALNORIA\AudioService\Skpi\<settings>\<endpoint>\<APO type>\<effect>. Only the integer
// values are called; the other slots return E_NOTIMPL.
using System;
using Microsoft.Win32;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _SkpiStorageCtrl : ISkpiStorageCtrl
    {
        private const int E_FILENOTFOUND = unchecked((int)0x80070002);

        private static string KeyPath(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName)
        {
            return _StorageCtrl.RootKey + @"\Skpi\" + settingParams + "\\" + deviceName + "\\" + apoType + "\\" + effectName;
        }

        int ISkpiStorageCtrl.GetSkpiInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, out uint valueData)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyPath(settingParams, deviceName, apoType, effectName)))
            {
                object value = key == null ? null : key.GetValue(valueName);
                valueData = value == null ? 0 : unchecked((uint)Convert.ToInt32(value));
                return value == null ? E_FILENOTFOUND : Hardware.S_OK;
            }
        }

        int ISkpiStorageCtrl.SetSkpiInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, uint valueData)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyPath(settingParams, deviceName, apoType, effectName)))
            {
                key.SetValue(valueName, unchecked((int)valueData), RegistryValueKind.DWord);
            }
            return Hardware.S_OK;
        }

        int ISkpiStorageCtrl.GetSkpiBinary(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, out object valueData) { valueData = null; return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetSkpiString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, out string valueData) { valueData = null; return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiBinary(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, object valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, string valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetNumSkpiKeys(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, out uint numKeys) { numKeys = 0; return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetNumSkpiKeyValues(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, out uint numKeyValues) { numKeyValues = 0; return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetSkpiKeys() { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetSkpiKeyValues() { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetSkpiValue(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, out object valueData) { valueData = null; return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiValue(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, object valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetSkpiPluginString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string pluginName, string valueName, out string valueData) { valueData = null; return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetSkpiPresetInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, out uint valueData) { valueData = 0; return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetSkpiPresetString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, out string valueData) { valueData = null; return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiPluginBinary(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string pluginName, string valueName, object valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiPluginInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string pluginName, string valueName, uint valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiPluginString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string pluginName, string valueName, string valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiPresetBinary(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, object valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiPresetInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, uint valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.SetSkpiPresetString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, string valueData) { return Hardware.E_NOTIMPL; }
        int ISkpiStorageCtrl.GetDriverSubpath(uint mixerNum, out string subPathOut) { subPathOut = null; return Hardware.E_NOTIMPL; }
    }
}
