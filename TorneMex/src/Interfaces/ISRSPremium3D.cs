/*
 * Declares an IUnknown-based COM interface for reading and writing four uint effect levels as get_
 * and put_ pairs.
 */
namespace TorneMex.Interfaces {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;



    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("17149ACE-B3FB-4658-94A0-EE3913AFC872")]
    internal interface ISRSPremium3D {
        
        /// <summary>
        /// These four occupy the IDispatch slot positions after IUnknown's three, so
        /// get_TruBassLevel lands at vtable slot 7; removing them would shift every property
        /// accessor.
        /// </summary>
        int GetTypeInfoCount();
        
        int GetTypeInfo();
        
        int GetIDsOfNames();
        
        int Invoke();
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_TruBassLevel(out uint nTruBassLevel);
        
        int put_TruBassLevel(uint nTruBassLevel);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_TruBassSpeakerSize(out uint nBassSize);
        
        int put_TruBassSpeakerSize(uint nBassSize);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_DefinitionLevel(out uint nDefLevel);
        
        int put_DefinitionLevel(uint nDefLevel);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        int get_DialogClarityLevel(out uint nClarityLevel);
        
        int put_DialogClarityLevel(uint nClarityLevel);
    }
}
