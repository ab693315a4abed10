/*
 * Lets interop calls pass NAudio WaveFormat objects to and from native code by converting them
 * with WaveFormat's own MarshalToPtr and MarshalFromPtr.
 */
using System;
using System.Runtime.InteropServices;
using NAudio.Wave;

namespace TorneMex.Wave
{
    sealed class WaveFormatCustomMarshaler : ICustomMarshaler
    {
        private static WaveFormatCustomMarshaler marshaler;

        /// <summary>
        /// The runtime calls this to get the marshaler; the cookie is ignored and one lazily
        /// created instance is shared.
        /// </summary>
        public static ICustomMarshaler GetInstance(string cookie)
        {
            if (marshaler == null)
            {
                marshaler = new WaveFormatCustomMarshaler();
            }
            return marshaler;
        }
        public void CleanUpManagedData(object ManagedObj)
        {
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            Marshal.FreeHGlobal(pNativeData);
        }

        public int GetNativeDataSize()
        {
            // -1 is the value returned when the native data is not a value type of fixed size.
            return -1;
        }

        public IntPtr MarshalManagedToNative(object ManagedObj)
        {
            return WaveFormat.MarshalToPtr((WaveFormat)ManagedObj);
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return WaveFormat.MarshalFromPtr(pNativeData);
        }
    }
}
