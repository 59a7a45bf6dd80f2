using System;


namespace CommonHelpers.WASM {
  /// <summary>
  /// Provides contract checking extensions and methods for arrays.
  /// All of them throw ArgumentException, ArgumentNullException or ArgumentOutOfRangeException of global context of .net
  /// </summary>
  public static class HArrayArgChecking {

    #region Properties / Indexers
    /// <summary>
    /// Instance storing ArgumentException for situation of passing for an argument empty array
    /// </summary>
    public static ArgumentException ArgumentException_EmptyArray {
      get {
        return new ArgumentException("Empty array as \"array\" argument is unacceptable");
      }
    }


    /// <summary>
    /// Instance storing ArgumentOutOfRangeException for situation when array index out of the range
    /// </summary>
    public static ArgumentOutOfRangeException ArgumentOutOfRangeException_IncorrectIndex {
      get {
        // This one-string constructor treats its argument as the parameter name, not the message.
        return new ArgumentOutOfRangeException("Specified index of the array dimension is not exist");
      }
    }


    /// <summary>
    /// Instance storing ArgumentException for situation when specified array has no dimension
    /// </summary>
    public static ArgumentException ArgumentException_IncorrectDimensionArgument {
      get {
        return new ArgumentException("Specified array has no specified dimension");
      }
    }


    /// <summary>
    /// Instance storing ArgumentException for situation when specified array not one-dimensional
    /// </summary>
    public static ArgumentException ArgumentException_NotOneDimensionalArray {
      get {
        return new ArgumentException("Specified array is not one-dimensional");
      }
    }


    /// <summary>
    /// Instance storing ArgumentException for situation when specified array expected being zero-based index
    /// </summary>
    public static ArgumentException ArgumentException_ZeroBasedArrayExpected {
      get {
        return new ArgumentException("Specified array expected being zero-based index");
      }
    }


    /// <summary>
    /// Instance storing ArgumentException for situation when specified array expected being uniform-length jugged
    /// </summary>
    public static ArgumentException ArgumentException_UniformLengthJuggedArrayExpected {
      get {
        return new ArgumentException("Specified jugged array expected being uniform-length");
      }
    }
    #endregion


    #region Verification
    /// <summary>
    /// Asserts that the array is not empty (has non-zero length). Otherwise throws ArgumentException
    /// </summary>
    public static void VerifyNotEmpty(
      Array array
      )
    {
      #region Checks: null
      HArgChecking.VerifyNotNull(array);
      // Length counts every element across all dimensions. For example, an int[0,3] array is empty
      // and an int[2,3] array has length 6.
      if(array.Length == 0)
        throw ArgumentException_EmptyArray;
      #endregion
    }


    /// <summary>
    /// Asserts that the array is not empty (has non-zero length). Otherwise throws ArgumentException
    /// </summary>
    public static T[] VerifyNotEmpty<T>(
      T[] array
      )
    {
      // The cast to Array selects the non-generic overload instead of calling this method again.
      HArrayArgChecking.VerifyNotEmpty(array as Array);
      return array;
    }


    /// <summary>
    /// Asserts that the array doesn't contain the index of its dimension. Otherwise throws ArgumentOutOfRangeException
    /// </summary>
    public static void VerifyIndex(
      Array array,
      Int32 dimension,
      Int32 index
      )
    {
      #region Checks: null, dimension, actual index in dimension
      HArgChecking.VerifyNotNull(array);
      // A bad dimension throws ArgumentException rather than ArgumentOutOfRangeException, and is
      // checked before GetLength can throw.
      if(dimension < 0  ||  dimension >= array.Rank)
        throw HArgumentExceptionCreator.Create(nameof(dimension), "Given dimension index {0} does not exist in array of Rank {1}", dimension, array.Rank);
      // Checks against 0 to length-1 and ignores a non-zero lower bound. For example, length 3
      // accepts indices 0, 1 and 2.
      if(index < 0  ||  index >= array.GetLength(dimension))
        throw HArgumentOutOfRangeExceptionCreator.Create(nameof(index), "Given dimension index {0} not exists in array of Length {1} at dimension {2}", index, array.GetLength(dimension), dimension);
      #endregion
    }


    /// <summary>
    /// Asserts that the array doesn't contain the index of its dimension. Otherwise throws ArgumentOutOfRangeException
    /// </summary>
    public static T[] VerifyIndex<T>(
      T[] array,
      Int32 dimension,
      Int32 index
      )
    {
      HArrayArgChecking.VerifyIndex(array as Array, dimension, index);
      return array;
    }


    /// <summary>
    /// Asserts that the array doesn't contain the index of its dimension. Otherwise throws ArgumentOutOfRangeException
    /// </summary>
    public static T[] VerifyIndex<T>(
      T[] array,
      Int32 index
      )
    {
      // Single-index form that always checks dimension 0.
      HArrayArgChecking.VerifyIndex(array as Array, 0, index);
      return array;
    }


    /// <summary>
    /// Asserts that the array doesn't contain the index of its dimension. Otherwise throws ArgumentOutOfRangeException
    /// </summary>
    public static T[,] VerifyIndex<T>(
      T[,] array,
      Int32 dimension,
      Int32 index
      )
    {
      HArrayArgChecking.VerifyIndex(array as Array, dimension, index);
      return array;
    }


    /// <summary>
    /// Asserts that the array has the specified dimension. Otherwise throws ArgumentException
    /// </summary>
    public static void VerifyDimension(
      Array array,
      Int32 dimension
      )
    {
      #region Checks: null, actual dimension
      HArgChecking.VerifyNotNull(array);
      // Valid dimensions are 0 to Rank-1. For example, a T[,] array accepts 0 and 1.
      if(dimension < 0  ||  dimension >= array.Rank)
        throw ArgumentException_IncorrectDimensionArgument;
      #endregion
    }


    /// <summary>
    /// Asserts that the array has the specified dimension. Otherwise throws ArgumentException
    /// </summary>
    public static T[] VerifyDimension<T>(
      T[] array,
      Int32 dimension
      )
    {
      HArrayArgChecking.VerifyDimension(array as Array, dimension);
      return array;
    }


    /// <summary>
    /// Asserts that the array has the specified dimension. Otherwise throws ArgumentException
    /// </summary>
    public static T[,] VerifyDimension<T>(
      T[,] array,
      Int32 dimension
      )
    {
      HArrayArgChecking.VerifyDimension(array as Array, dimension);
      return array;
    }


    /// <summary>
    /// Asserts that the array is one-dimensional. Otherwise throws ArgumentException
    /// </summary>
    public static void VerifyOneDimensional(
      Array array
      )
    {
      #region Checks: null, one-dimensional
      HArgChecking.VerifyNotNull(array);
      if(array.Rank != 1)
        throw ArgumentException_NotOneDimensionalArray;
      #endregion
    }


    /// <summary>
    /// Asserts that the array has order from the zero. Otherwise throws ArgumentException
    /// </summary>
    public static T[] VerifyZeroBasedIndexArray<T>(
      T[] array
      )
    {
      #region Checks: null, zero-based order
      HArgChecking.VerifyNotNull(array);
      // A T[] array is always zero-based. This check matters only for Array instances made by
      // other means.
      if(array.GetLowerBound(0) != 0)
        throw ArgumentException_ZeroBasedArrayExpected;
      #endregion

      return array;
    }


    /// <summary>
    /// Asserts that the array has order from the zero. Otherwise throws ArgumentException
    /// </summary>
    [CLSCompliant(false)]
    public static T[][] VerifyZeroBasedIndexArray<T>(
      T[][] array
      )
    {
      #region Checks: null, zero-based order
      HArgChecking.VerifyNotNull(array);
      // Checks only the outer array. The inner arrays are not checked.
      if(array.GetLowerBound(0) != 0)
        throw ArgumentException_ZeroBasedArrayExpected;
      #endregion

      return array;
    }


    /// <summary>
    /// Asserts that the array has order from the zero. Otherwise throws ArgumentException
    /// </summary>
    [CLSCompliant(false)]
    public static T[,] VerifyZeroBasedIndexArray<T>(
      T[,] array
      )
    {
      #region Checks: null, zero-based order
      HArgChecking.VerifyNotNull(array);
      // Both dimensions must start at 0. Arrays with non-zero lower bounds come only from
      // Array.CreateInstance.
      if( ! (array.GetLowerBound(0) == 0  &&  array.GetLowerBound(1) == 0))
        throw ArgumentException_ZeroBasedArrayExpected;
      #endregion

      return array;
    }


    /// <summary>
    /// Asserts that the array is uniform-length jugged array. Otherwise throws ArgumentException
    /// </summary>
    public static T[][] VerifyUniformLengthJuggedArray<T>(
      T[][] array
      )
    {
      HArgChecking.VerifyNotNull(array);
      // An empty jagged array is accepted as uniform.
      if(array.Length == 0)
        return array;

      // A null row 0 throws NullReferenceException, and so does a null row later in the loop.
      var unit = array[0].Length;
      // Every row is compared with row 0. For example, rows of length {3, 3, 2} throw at row 2,
      // with expected length 3.
      for(var i = 1; i < array.LongLength; ++i){
        if(array[i].Length != unit)
          throw HArgumentExceptionCreator.Create(nameof(array), "Current jugged array in row {0} has length={1} differencing from row 0, expected {2}", i, array[i].Length, unit);
      }

      return array;
    }
    #endregion
  }
}
