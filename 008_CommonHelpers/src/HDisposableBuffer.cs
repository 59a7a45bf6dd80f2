/*
 * Owns an unmanaged block of T elements that is allocated through HMemory and freed when the
 * object is disposed. Each public constructor allocates first, may fill the block, and only then
 * calls ValidateDisposable. The accessors go through VerifyValidDisposable, so they are meant for
 * use between construction and disposal. Capacity is read back from the allocation each time, so
 * ReAllocate and TwiceEnlargeCapacity change it without keeping a separate count.
 */
using System;

namespace CommonHelpers
{
    public class HDisposableBuffer<T> : HDisposable where T : struct
    {
        /// <summary>
        /// This is protected so subclasses can address elements directly. ReAllocate and OnDispose
        /// pass it by reference.
        /// </summary>
        protected IntPtr BufferPtr;

        public bool IsValid => IsValidDisposable;

        public IntPtr Buffer { get { VerifyValidDisposable(); return BufferPtr; } }

        public int Capacity { get { VerifyValidDisposable(); return HMemory.GetAllocatedCapacity<T>(BufferPtr); } }

        /// <summary>
        /// The checked multiplication throws on overflow, for example 600,000,000 ints at 4 bytes
        /// each exceeds int.MaxValue.
        /// </summary>
        public int SizeInBytes { get { VerifyValidDisposable(); return checked(Capacity * HMarshal.SizeOf(typeof(T))); } }

        /// <summary>
        /// In an unchecked context a doubled value that wraps past int.MaxValue no longer halves
        /// back. For example, 1,000,000,000 passes but 1,500,000,000 wraps negative and fails.
        /// </summary>
        public bool IsTwiceEnlargeCapacityPossible => Capacity * 2 / 2 == Capacity;

        static HDisposableBuffer() => CommonHelpers_PAccess.Access();

        public HDisposableBuffer(int capacity) { InitializeBuffer(capacity); ValidateDisposable(); }

        public unsafe HDisposableBuffer(T[] initialContent)
        {
            // A null array throws here, before any memory is allocated.
            InitializeBuffer(initialContent.Length);
            PAccessHlp.Impl.CopyArrayToBuffer(initialContent, Buffer.ToPointer());
            ValidateDisposable();
        }

        public HDisposableBuffer(IntPtr ptrInitialContent, int elementCount)
        {
            InitializeBuffer(elementCount);
            HMemory.Copy<T>(ptrInitialContent, Buffer, elementCount);
            ValidateDisposable();
        }

        public unsafe HDisposableBuffer([HIn] void* pInitialContent, int elementCount) : this((IntPtr)pInitialContent, elementCount) { }

        /// <summary>
        /// A null buffer converts to IntPtr.Zero instead of throwing.
        /// </summary>
        public static implicit operator IntPtr(HDisposableBuffer<T> disposableBuffer) => disposableBuffer != null ? disposableBuffer.Buffer : IntPtr.Zero;

        public static unsafe explicit operator void*(HDisposableBuffer<T> disposableBuffer) => ((IntPtr)disposableBuffer).ToPointer();

        /// <summary>
        /// This copies the whole capacity into a new managed array, and null gives null.
        /// </summary>
        public static implicit operator T[] (HDisposableBuffer<T> disposableBuffer) => disposableBuffer != null ? disposableBuffer.ToArray() : null;

        /// <summary>
        /// Valid indexes run from 0 to Capacity - 1, so for a capacity of 4, index 4 or -1 throws.
        /// </summary>
        public void VerifyIndex(int idx) { if (!HOps.IsBetween(idx, 0, checked(Capacity - 1))) throw new ArgumentOutOfRangeException(null, "Incorrect index."); }

        #region HDisposableBuffer_Members

        public void ReAllocate(int newCapacity)
        {
            VerifyValidDisposable();
            // The field is passed by reference so the new block address replaces the old one.
            HMemory.ReAllocate<T>(ref BufferPtr, newCapacity);
        }

        public void TwiceEnlargeCapacity()
        {
            // The check runs before doubling, so a buffer that is too large raises
            // HOperationFailedException instead of an overflow.
            if (!IsTwiceEnlargeCapacityPossible) throw new HOperationFailedException("Memory allocation block is too large (for signed integer value).");
            ReAllocate(checked(Capacity * 2));
        }

        #endregion

        /// <summary>
        /// For subclasses that call InitializeBuffer and ValidateDisposable themselves.
        /// </summary>
        protected HDisposableBuffer() { }

        protected void InitializeBuffer(int capacity) => BufferPtr = HMemory.Allocate<T>(capacity);

        protected T[] ToArray()
        {
            return HMemory.ToArray<T>(Buffer, Capacity);
        }

        protected override void OnDispose(bool synchronous) => HMemory.Free(ref BufferPtr);
    }
}
