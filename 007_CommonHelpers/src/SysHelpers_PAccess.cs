using System;
using System.Runtime.InteropServices;
using System.Threading;

using CommonHelpers;

namespace CommonHelpers
{
	/// <summary>
	/// Pointer and memory access that CommonHelpers.Sys loads from this assembly (PAccessHlp): plain
	/// interlocked pointer exchange, block clearing and copying, and the release of a COM interface
	/// through its own function table.
	/// </summary>
	internal class SysHelpers_PAccess : ISysHelpers_PAccess
	{
		#region Ctor

		static SysHelpers_PAccess()
		{
			SystemLib.Access();
		}

		public SysHelpers_PAccess()
		{
		}

		#endregion

		#region ISysHelpers_PAccess methods

		public unsafe void* InterlockedExchangePtr(void** pPointerOperand, void* substutionPointerValue)
		{
			return (void*)Interlocked.Exchange(ref *(IntPtr*)pPointerOperand, (IntPtr)substutionPointerValue);
		}

		public unsafe void* ClearMemoryBlock(void* pDestinationBlock, UIntPtr length)
		{
			NativeMemory.Clear(pDestinationBlock, length);
			return pDestinationBlock;
		}

		/// <summary>
		/// Overlapping blocks are copied as if through a temporary block.
		/// </summary>
		public unsafe void* CopyMemoryBlock(void* pSourceBlock, void* pDestinationBlock, UIntPtr length)
		{
			Buffer.MemoryCopy(pSourceBlock, pDestinationBlock, (ulong)length, (ulong)length);
			return pDestinationBlock;
		}

		public unsafe T[] CopyBufferToArray<T>(void* pSourceElements, T[] destinationElements) where T : struct
		{
			HArgChecking.VerifyNotNull(destinationElements);

			Span<byte> destination = MemoryMarshal.AsBytes(destinationElements.AsSpan());
			new ReadOnlySpan<byte>(pSourceElements, destination.Length).CopyTo(destination);
			return destinationElements;
		}

		public unsafe void* CopyArrayToBuffer<T>(T[] sourceElements, void* pDestinationElements) where T : struct
		{
			HArgChecking.VerifyNotNull(sourceElements);

			ReadOnlySpan<byte> source = MemoryMarshal.AsBytes(sourceElements.AsSpan());
			source.CopyTo(new Span<byte>(pDestinationElements, source.Length));
			return pDestinationElements;
		}

		/// <summary>
		/// Calls IUnknown::Release, the third entry of the interface's function table.
		/// </summary>
		public unsafe void ReleaseIUnknown(void* pIUnknown)
		{
			void** lpVtbl = *(void***)pIUnknown;
			((delegate* unmanaged[Stdcall]<void*, uint>)lpVtbl[2])(pIUnknown);
		}

		#endregion
	}
}
