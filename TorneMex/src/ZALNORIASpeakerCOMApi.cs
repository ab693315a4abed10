/*
 * Lazily gets two COM interfaces and caches each in a field, so later reads return the same
 * object. BassMgr comes from a CoCreateInstance call with fixed class and interface identifiers,
 * and SpkrNode2 from constructing _SpkrNode2.
 */
using TorneMex.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace TorneMex
{
    class ZALNORIASpeakerCOMApi
    {

        IBassMgrHDA2 _RawBassMgr;
        ISpkrNode2 _RawSpkrNode2;
        public IBassMgrHDA2 BassMgr
        {
            get
            {
                if (_RawBassMgr == null)
                {
                    var ProcessorClsid = new Guid("14AD41B0-FE9A-4E25-8B0F-AF3742782882");
                    var InsideIObjectUid = new Guid("9997261B-F206-404D-92C3-72891B2060C1");
                    // Passing null as the outer object asks for a non-aggregated instance; the
                    // returned uint status is not examined here.
                    CoCreateInstance(ref ProcessorClsid, null, (uint)CLSCTX.CLSCTX_ALL, ref InsideIObjectUid, out object obj);
                    // If obj does not implement IBassMgrHDA2, the cast yields null and the field
                    // stays null, so the next read attempts creation again.
                    _RawBassMgr = obj as IBassMgrHDA2;
                }
                return _RawBassMgr;
            }
        }
        public ISpkrNode2 SpkrNode2
        {
            get
            {

                if (_RawSpkrNode2 == null)
                {
                    _RawSpkrNode2 = new _SpkrNode2() as ISpkrNode2;
                }
                return _RawSpkrNode2;

            }
        }
        [DllImport("ole32.Dll")]
        public static extern uint CoCreateInstance(
            ref Guid clsid,
            [MarshalAs(UnmanagedType.IUnknown)] object inner,
            uint context,
            ref Guid uuid,
            [MarshalAs(UnmanagedType.IUnknown)]
        out object rReturnedComObject);

    }
}
