/*
 * Byte specialization of HDisposableBuffer. It adds an indexer over the raw block and exposes the
 * byte length as Size. Because each element is one byte, SizeInBytes equals Capacity.
 */
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
    public class HDisposableBytesBuffer : HDisposableBuffer<byte>
    {
        public int Size => SizeInBytes;

        public HDisposableBytesBuffer(int capacity) : base(capacity) { }

        public HDisposableBytesBuffer(byte[] initialContent) : base(initialContent) { }

        public HDisposableBytesBuffer(nint ptrInitialContent, int elementCount) : base(ptrInitialContent, elementCount) { }

        public unsafe HDisposableBytesBuffer([HIn] byte* pInitialContent, int elementCount) : this((nint)pInitialContent, elementCount) { }

        /// <summary>
        /// Each access checks the index against Capacity, then reads or writes the byte at Buffer
        /// plus idx.
        /// </summary>
        public unsafe byte this[int idx]
        {
            get
            {
                VerifyIndex(idx);
                return *((byte*)Buffer + idx);
            }
            set
            {
                VerifyIndex(idx);
                *((byte*)Buffer + idx) = value;
            }
        }

        #region HDisposableBytesBuffer_PropertyOverloads

        private new int Capacity => base.Capacity;

        private new int SizeInBytes => base.SizeInBytes;

        #endregion

        /// <summary>
        /// Unlike the base IntPtr conversion, this reads Buffer directly, so a null object throws
        /// NullReferenceException.
        /// </summary>
        public static unsafe implicit operator byte*(HDisposableBytesBuffer disposableBuffer) => (byte*)disposableBuffer.Buffer;
    }
}
