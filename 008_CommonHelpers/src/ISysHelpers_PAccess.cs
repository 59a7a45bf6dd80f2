/*
 * Declares raw-memory operations on unmanaged pointers: pointer exchange, clearing and copying
 * blocks whose lengths are given as UIntPtr, generic copies between struct arrays and buffers, and
 * releasing a COM IUnknown pointer. The interface carries HArgCheckingByCaller, and each
 * parameter's direction is marked with HIn and HOut.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace CommonHelpers
{
  //===========================================================================
  // [SysHelpers_PAccess @ CommonHelpers(+); CommonHelpers.Sys(0); NoCore/CommonHelpers.Core(0)]
  [HArgCheckingByCaller]
  public interface ISysHelpers_PAccess 
  {
    // ************************** External Access ****************************
    //<ISysHelpers_PAccess.Methods>
    unsafe void* InterlockedExchangePtr([HIn]
                                        [HOut]
                                        [HInterlockedAccess] 
                                        void** pPointerOperand, void* substutionPointerValue);
    unsafe void* ClearMemoryBlock([HOut] void* pDestinationBlock, UIntPtr length);
    unsafe void* CopyMemoryBlock([HIn] void* pSourceBlock, 
                                 [HOut] void* pDestinationBlock, UIntPtr length);
    /// <summary>
    /// The struct constraint on T keeps these copies to value types, which can be laid out in
    /// unmanaged memory.
    /// </summary>
    unsafe T[] CopyBufferToArray<T>([HIn] void* pSourceElements, 
                                    T[] destinationElements) where T: struct;
    unsafe void* CopyArrayToBuffer<T>(T[] sourceElements, 
                                      [HOut] void* pDestinationElements) where T: struct;
    /// <summary>
    /// The void* parameters mean both implementers and callers must compile with unsafe code
    /// enabled.
    /// </summary>
    unsafe void ReleaseIUnknown([HIn][HOut] void* pIUnknown);
    //</ISysHelpers_PAccess.Methods>
  } // End of class ISysHelpers_PAccess
}
