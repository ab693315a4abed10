// Stand-in for the audio service's settings store (IStorageCtrl), which this machine lacks. Values
// live in the current user's registry under Software\ZALNORIA\AudioService\<scope>\<app>\<group>;
// under Mono that registry is a set of files below $HOME/.mono. A value never written is read from
// the OEM configuration the hardware description installs (its config elements: a value, or a
// binary value as hex bytes), else reads as not found (0x80070002) and zero.
using System;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using TorneMex.Interfaces;

namespace TorneMex
{
    public class _StorageCtrl : IStorageCtrl
    {
        private const int E_FILENOTFOUND = unchecked((int)0x80070002);

        internal const string RootKey = @"Software\ZALNORIA\AudioService";

        private static string KeyPath(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group)
        {
            string path = RootKey + "\\" + settings + "\\" + app;
            return string.IsNullOrEmpty(group) ? path : path + "\\" + group;
        }

        private static int Read(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, out object value)
        {
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(KeyPath(settings, app, group)))
            {
                value = regKey == null ? null : regKey.GetValue(key);
            }
            if (value == null)
            {
                XElement config = Hardware.Root.Elements("config").FirstOrDefault(c => (string)c.Attribute("settings") == settings.ToString()
                    && (string)c.Attribute("app") == app.ToString() && ((string)c.Attribute("group") ?? "") == (group ?? "") && (string)c.Attribute("key") == key);
                value = config == null ? null : config.Attribute("binary") == null ? (object)(string)config.Attribute("value")
                    : ((string)config.Attribute("binary")).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(b => Convert.ToByte(b, 16)).ToArray();
            }
            return value == null ? E_FILENOTFOUND : Hardware.S_OK;
        }

        private static int Write(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, object value, RegistryValueKind kind)
        {
            using (RegistryKey regKey = Registry.CurrentUser.CreateSubKey(KeyPath(settings, app, group)))
            {
                regKey.SetValue(key, value, kind);
            }
            return Hardware.S_OK;
        }

        public int GetStorageInteger(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, out uint value)
        {
            object data;
            int result = Read(settings, app, group, key, out data);
            value = data == null ? 0 : unchecked((uint)Convert.ToInt32(data));
            return result;
        }

        public int GetStorageString(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, out string value)
        {
            object data;
            int result = Read(settings, app, group, key, out data);
            value = data == null ? "" : Convert.ToString(data);
            return result;
        }

        public int GetStorageBinary(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, out object value)
        {
            return Read(settings, app, group, key, out value);
        }

        public int SetStorageInteger(ZALNORIA_EStorage_Settings settings, ZALNORIA_EApp app, string group, string key, uint value)
        {
            return Write(settings, app, group, key, unchecked((int)value), RegistryValueKind.DWord);
        }
    }
}
