/*
 * Declares an IUnknown-based COM contract for reading and writing stored effect settings. Each
 * value is addressed by a settings selector, device name, APO type, effect name and value name,
 * with binary, integer, string and generic accessors in matching get/set pairs. Counts of keys and
 * values and a driver subpath lookup by mixer number complete it. Declaration order fixes the
 * vtable slots, starting at slot 3.
 */
using System;
using System.Runtime.InteropServices;

namespace TorneMex.Interfaces
{
	[Guid("421E99DC-35B3-4F64-87C2-BD05D2E39202"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	interface ISkpiStorageCtrl
	{
		/// <summary>
		/// Object parameters marshal as COM VARIANTs and strings as BSTRs by default, so binary
		/// payloads travel inside a VARIANT.
		/// </summary>
		int GetSkpiBinary(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, out object valueData);
		/// <summary>
		/// Only GetSkpiInteger keeps its HRESULT as the int result; every other member here throws
		/// on a failing HRESULT, so integer reads must check the return themselves.
		/// </summary>
		[ PreserveSig]
		int GetSkpiInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, out uint valueData);
		int GetSkpiString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, out string valueData);
		int SetSkpiBinary(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, object valueData);
		int SetSkpiInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, uint valueData);
		int SetSkpiString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, string valueData);
		int GetNumSkpiKeys(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, out uint numKeys);
		int GetNumSkpiKeyValues(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, out uint numKeyValues);
		int GetSkpiKeys();
		int GetSkpiKeyValues();
		int GetSkpiValue(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, out object valueData);
		int SetSkpiValue(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, ZALNORIA_eApoType apoType, string effectName, string valueName, object valueData);
		/// <summary>
		/// Plugin and preset variants address values by plugin or preset name in place of the APO
		/// type and effect name pair.
		/// </summary>
		int GetSkpiPluginString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string pluginName, string valueName, out string valueData);
		int GetSkpiPresetInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, out uint valueData);
		int GetSkpiPresetString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, out string valueData);
		int SetSkpiPluginBinary(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string pluginName, string valueName, object valueData);
		int SetSkpiPluginInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string pluginName, string valueName, uint valueData);
		int SetSkpiPluginString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string pluginName, string valueName, string valueData);
		int SetSkpiPresetBinary(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, object valueData);
		int SetSkpiPresetInteger(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, uint valueData);
		int SetSkpiPresetString(ZALNORIA_eSkpiStorageSettings settingParams, string deviceName, string presetName, string valueName, string valueData);
		int GetDriverSubpath(uint mixerNum, out string subPathOut);
	}
	
}
