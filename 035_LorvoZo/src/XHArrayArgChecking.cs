/*
 * Array guards that throw when a check fails and otherwise return the array, so they can wrap an
 * argument inline. Each check null-tests the array first, so a null array gives
 * ArgumentNullException before any shape test. Index and dimension checks choose a helper by array
 * shape: Array and T[] with a dimension use XHArray, and T[,] uses XHArray2D. Zero-based and
 * uniform-row checks handle single, jagged and two-dimensional arrays.
 */
using System;

namespace LorvoZo
{
    public static class XHArrayArgChecking
    {
        /// <summary>
        /// Every read of these properties yields a new exception; some are built directly and some
        /// through the exception creator classes.
        /// </summary>
        public static ArgumentException ArgumentException_EmptyArray { get { return (new ArgumentException("Array is empty.")); } }
        public static ArgumentOutOfRangeException ArgumentOutOfRangeException_IncorrectIndex { get { return (XHArgumentOutOfRangeExceptionCreator.Create("Array index is incorrect.")); } }
        public static ArgumentException ArgumentException_IncorrectDimensionArgument { get { return (XHArgumentExceptionCreator.Create("Array dimension argument is incorrect.")); } }
        public static ArgumentException ArgumentException_NotOneDimensionalArray { get { return (XHArgumentExceptionCreator.Create("Array type is not one dimensional array.")); } }
        public static ArgumentException ArgumentException_ZeroBasedArrayExpected { get { return new ArgumentException("Zero based array was expected."); } }
        public static ArgumentException ArgumentException_UniformLengthJuggedArrayExpected { get { return new ArgumentException("Uniform length jugged array was expected."); } }

        public static void VerifyNotEmpty(Array array) { XHArgChecking.VerifyNotNull(array); if (array.Length == 0) throw (ArgumentException_EmptyArray); }
        
        public static T[] VerifyNotEmpty<T>(T[] array) { VerifyNotEmpty((Array)array); return (array); }

        public static void VerifyIndex(Array array, int dimension, int index)
        {
            XHArgChecking.VerifyNotNull(array);
            if (!XHArray.IsIndexInValidBounds(array, dimension, index)) throw (ArgumentOutOfRangeException_IncorrectIndex);
        }
        
        public static T[] VerifyIndex<T>(T[] array, int dimension, int index) { VerifyIndex((Array)array, dimension, index); return (array); }
        /// <summary>
        /// Unlike the overload above, this one calls the generic
        /// XHArray.IsIndexInValidBounds&lt;T&gt; with no dimension argument.
        /// </summary>
        public static T[] VerifyIndex<T>(T[] array, int index) 
        { 
            XHArgChecking.VerifyNotNull(array);
            if (!XHArray.IsIndexInValidBounds<T>(array, index)) throw (ArgumentOutOfRangeException_IncorrectIndex); 
            return (array); 
        }
        public static T[,] VerifyIndex<T>(T[,] array, int dimension, int index) 
        { 
            XHArgChecking.VerifyNotNull(array);
            if (!XHArray2D.IsIndexInValidBounds<T>(array, dimension, index)) throw (ArgumentOutOfRangeException_IncorrectIndex); 
            return (array); 
        }

        public static void VerifyDimension(Array array, int dimension) 
        { 
            XHArgChecking.VerifyNotNull(array);
            if (!XHArray.IsValidDimension(array, dimension)) throw (ArgumentException_IncorrectDimensionArgument); 
        }
        
        public static T[] VerifyDimension<T>(T[] array, int dimension) { VerifyDimension((Array)array, dimension); return (array); }
        
        public static T[,] VerifyDimension<T>(T[,] array, int dimension) 
        { 
            XHArgChecking.VerifyNotNull(array); 
            if (!XHArray2D.IsValidDimension<T>(array, dimension)) throw (ArgumentException_IncorrectDimensionArgument); 
            return (array); 
        }

        /// <summary>
        /// Rank counts dimensions, so int[5] passes and int[2,3], with rank 2, throws.
        /// </summary>
        public static void VerifyOneDimensional(Array array) { XHArgChecking.VerifyNotNull(array); if (array.Rank != 1) throw (ArgumentException_NotOneDimensionalArray); }

        public static T[] VerifyZeroBasedIndexArray<T>(T[] array) { XHArgChecking.VerifyNotNull(array); if (array.GetLowerBound(0) != 0) throw (ArgumentException_ZeroBasedArrayExpected); return (array); }

        [CLSCompliant(false)]
        public static T[][] VerifyZeroBasedIndexArray<T>(T[][] array) 
        { 
            XHArgChecking.VerifyNotNull(array);
            if (array.GetLowerBound(0) != 0) throw (ArgumentException_ZeroBasedArrayExpected);
            // Null rows are skipped rather than rejected. Each non-null row goes to the T[]
            // overload, so the first row with a nonzero lower bound throws.
            foreach (var element in array) if (element != null) VerifyZeroBasedIndexArray(element);            
            return (array); 
        }

        [CLSCompliant(false)]
        public static T[,] VerifyZeroBasedIndexArray<T>(T[,] array) { XHArgChecking.VerifyNotNull(array); if (array.GetLowerBound(0) != 0 || array.GetLowerBound(1) != 0) throw (ArgumentException_ZeroBasedArrayExpected); return (array); }
        
        public static T[][] VerifyUniformLengthJuggedArray<T>(T[][] array) 
        {
            XHArgChecking.VerifyNotNull(array);
            // -1 marks that no row has been seen yet. The first row sets the expected length, so
            // rows of 3, 3 and 2 throw at the third. An empty outer array passes.
            int rowLength = -1;
            foreach (var arr in array) 
            {
                // Unlike the zero-based check, a null row is rejected here with
                // ArgumentNullException.
                XHArgChecking.VerifyNotNull(arr);
                if (rowLength < 0) rowLength = arr.Length; else if (arr.Length != rowLength) throw (ArgumentException_UniformLengthJuggedArrayExpected);
            }
            return (array);
        }

        static XHArrayArgChecking()
        {
            LorvoZo_Core.Access();
        }
    }
}
