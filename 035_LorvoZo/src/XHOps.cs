using System; // Action
using LorvoZo; // XHArray


namespace LorvoZo /*XHC-namespace*/
{

/// <summary>
///   Operations accounting.
/// </summary>
/// 
/// <seealso cref="XHUtil"/>
///
public static class XHOps
{

	/// <summary>
	///   Always returns <c>true</c>.
	/// </summary>
	/// 
	/// <returns>
	///   Always 'true'.
	/// </returns>
	///
	/// <seealso cref="XHOps.FalseCondition{T}(T)"/>
	///   
	public static bool	TrueCondition <
		T
	>(
		[XHOptional]		T	value // XHC-ignore
	){

		return true;
	}

	/// <summary>
	///   Always returns <c>false</c>.
	/// </summary>
	/// 
	/// <returns>
	///   Always 'false'.
	/// </returns>
	///
	/// <seealso cref="XHOps.TrueCondition{T}(T)"/>
	///   
	public static bool FalseCondition <
		T
	>(
		[XHOptional]		T	value // XHC-ignore
	){

		return false;
	}

	/// <summary>
	///   Indicates that specified value is the default value of its type.
	/// </summary>
	/// 
	/// <param name="value">
	///   Value to check.
	/// </param>
	/// 
	/// <returns>
	///   Whether tested value is equal its type default value.
	/// </returns>
	/// 
	public static bool IsDefaultValue <T>( T value )
		where T	:	struct
	{
		// Compares through the boxed type's Equals override, so a struct that overrides Equals
		// decides what counts as its default value.
		return (value.Equals( default(T) ));
	}

	/// <summary>
	///   Performs a exchange between passed value and a reference operand.
	/// </summary>
	/// 
	/// <param name="operand">
	///   <para>
	///     Where' the specified value will be replaced.
	///   </para>
	///   
	///   <para>
	///     Previous value of the operand will be returned by
	///     this method.
	///   </para>
	/// </param>
	/// 
	/// <param name="value">
	///   Value to assign to the operand.
	/// </param>
	/// 
	/// <returns>
	///   Previous value of the operand.
	/// </returns>
	/// 
	/// <seealso cref="NullExchange{T}(ref T)"/>
	/// <seealso cref="DefaultValueExchange{T}(ref T)"/>
	///
	public static T Exchange <T> (
		ref	T	operand,
		T		value
	){
		// The old value must be read before the assignment below overwrites it.
		T result  =  operand; 

		operand  =  value; 

		return (result);

	} // Exchange()

	/// <summary>
	///   Performs an exchange to <c>null</c> value and returns
	///   previous value of a reference operand.
	/// </summary>
	/// 
	/// <param name="operand">
	///   <para>
	///     Where the <c>null</c> value will be assigned.
	///   </para>
	///   
	///   <para>
	///     Previous value of the operand will be retursendd by
	///     this method.
	///   </para>
	/// </param>
	/// 
	/// <returns>
	///   Previous value of the operand.
	/// </returns>
	/// 
	/// <seealso cref="Exchange{T}(ref T, T)"/>
	/// <seealso cref="DefaultValueExchange{T}(ref T)"/>
	///
	public static T NullExchange <T> (
		ref T	operand
	)
		where T: class
	{
		// Because of the class constraint, null is a valid value here. Value types use
		// DefaultValueExchange instead.
		return ( Exchange<T>( ref operand , null ) );

	} // NullExchange<T>()

	/// <summary>
	///   Performs an exchange to default value and returns
	///   previous value of a reference operand.
	/// </summary>
	/// 
	/// <param name="operand">
	///   <para>
	///     Where the default value will be assigned.
	///   </para>
	///   
	///   <para>
	///     Previous value of the operand will be retursendd by
	///     this method.
	///   </para>
	/// </param>
	/// 
	/// <returns>
	///   Previous value of the operand.
	/// </returns>
	///
	/// <seealso cref="Exchange{T}(ref T, T)"/>
	/// <seealso cref="NullExchange{T}(ref T)"/>
	/// 
	public static T DefaultValueExchange <T> (
		ref T	operand
	)
		where T: struct
	{
		return ( Exchange<T>( ref operand , default(T) ) );

	} // DefaultValueExchange<T>()

	/// <summary>
	///   Exchanges values of two reference operands.
	/// </summary>
	///
	/// <param name="operand_1">
	///   Reference to assign <paramref name="operand_2"/> to.
	/// </param>
	/// 
	/// <param name="operand_2">
	///   Reference to assign <paramref name="operand_1"/> to.
	/// </param>
	///
	public static void Swap <T> (
		ref T	 operand_1,
		ref T	 operand_2
	){
		// The temporary keeps operand_1's value after the next line overwrites it. If both refs
		// point to the same location, the value stays unchanged.
		T value  =  operand_1;

		operand_1  =  operand_2;
		operand_2  =  value;
	}

	/// <summary>
	///   Performs substitution of a specified value by another
	///   if this value is <c>null</c>.
	/// </summary>
	/// 
	/// <param name="value">
	///   Value to possibly replace.
	/// </param>
	/// 
	/// <param name="subst">
	///   Value to replace <paramref name="value"/> by if this
	///   value is <c>null</c>.
	/// </param>
	/// 
	/// <returns>
	///   <para>
	///     If <paramref name="value"/> is not <c>null</c> then
	///     returns value of <paramref name="value"/>.
	///   </para>
	///   
	///   <para>
	///     Otherwise returns value of <paramref name="subst"/>.
	///   </para>
	/// </returns>
	/// 
	/// <seealso cref="SubstituteIfNull{T}(ref T, T)"/>
	/// <seealso cref="DefaultValueSubstitution{T}(T, T)"/>
	/// <seealso cref="XValueSubstitution{T}(T, T, T)"/>
	/// 
	public static T IsNullSubstitution <T> (
		T	value ,
		T	subst
	){
		// For a non-nullable value type T, value is never null, so subst is never returned. For
		// Nullable<T>, this tests HasValue.
		return ( value != null ? value : subst );
	}

	/// <summary>
	///   Performs substitution of the operand value to another
	///   if it equals to the <c>null</c>.
	/// </summary>
	/// 
	/// <param name="operand">
	///   <para>
	///     Where substitution of <c>null</c> value will be
	///     performed.
	///   </para>
	///   
	///   <para>
	///     Value of the operand will be possibly changed.
	///   </para>
	/// </param>
	/// 
	/// <param name="subst">
	///   <para>
	///     Value to assign to the <paramref name="operand"/> if
	///     <c>null</c> value is detected.
	///   </para>
	/// </param>
	/// 
	/// <returns>
	///   Value of the <paramref name="operand"/> after execution
	///   of this method.
	/// </returns>
	/// 
	/// <seealso cref="IsNullSubstitution{T}(T, T)"/>
	/// <seealso cref="DefaultValueExchange{T}(ref T)"/>
	/// <seealso cref="XValueSubstitution{T}(T, T, T)"/>
	/// 
	public static T SubstituteIfNull <T> (
		ref	T	operand ,
		T		subst
	){
		// An assignment expression yields the assigned value, so on null this both stores subst
		// into operand and returns it.
		return  (
				operand != null
				?
					operand
				:
				(
					operand  =  subst
				)
			);
	}

	/// <summary>
	///   Performs substitution of a the value by another
	///   if this value is default value of its type.
	/// </summary>
	/// 
	/// <param name="value">
	///   Where substitution of default value will be performed.
	/// </param>
	/// 
	/// <param name="subst">
	///   <para>
	///     Value to assign to the <paramref name="value"/> if
	///     default value of its type is detected.
	///   </para>
	/// </param>
	/// 
	/// <seealso cref="DefaultValueExchange{T}(ref T)"/>
	/// <seealso cref="IsNullSubstitution{T}(T, T)"/>
	/// <seealso cref="XValueSubstitution{T}(T, T, T)"/>
	/// 
	public static T DefaultValueSubstitution<T> (
		T	value ,
		T	subst
	)
		where T: struct
	{

		// For example, (0, 5) returns 5 and (3, 5) returns 3. The result is only a return value;
		// nothing is written.
		return (
				XValueSubstitution( value , default(T) , subst  )
			);
	}

	/// <summary>
	/// Writes subst into operand only when operand equals default(T), and returns operand's
	/// resulting value.
	/// </summary>
	public static T SubstituteDefaultValue<T> (
		ref	T	operand,
		T		subst
	)
		where T: struct
	{
		return (
				SubstituteXValue( ref operand , default(T), subst )
			);
	}

	/// <summary>
	/// Object.Equals treats two nulls as equal, so passing xValue = null replaces a null value.
	/// Values that are not equal are returned unchanged.
	/// </summary>
	public static T XValueSubstitution <T> (
		T	value ,
		T	xValue,
		T	subst
	){
		return (
				Object.Equals( value, xValue ) ? subst: value
			);
	}

	public static T SubstituteXValue <T> (
		ref	T	operand,
		T		xValue,
		T		subst
	){
		// operand is written only on a match; otherwise it is returned untouched.
		return  (
				Object.Equals( operand , xValue )
				?
				(
					operand  =  subst
				)
				:
					operand
			);
	}

	/// <summary>
	/// On a tie the first argument wins. Min(a, b) returns a when a.CompareTo(b) == 0, which
	/// matters when equal values are distinct objects.
	/// </summary>
	public static T Min <T> (
		T value_1,
		T value_2
	)
		where T: System.IComparable
	{
		XHArgChecking.VerifyNotNulls( value_1, value_2 );

		return  (
				value_1.CompareTo(value_2) <= 0
				?
					value_1
				:
					value_2
			);
	}

	/// <summary>
	/// On a tie the first argument wins, the same as in Min.
	/// </summary>
	public static T Max <T> (
		T value_1,
		T value_2
	)
		where T: System.IComparable
	{
		XHArgChecking.VerifyNotNulls( value_1, value_2 );

		return  (
				value_1.CompareTo(value_2) >= 0 
				?
					value_1
				:
					value_2
			);
	}

	/// <summary>
	/// Returns true only when min changes. Uses a strict less-than, so an equal value neither
	/// replaces min nor reports a change. For example, min = 5 and value = 3 sets min to 3 and
	/// returns true.
	/// </summary>
	public static bool AccountMin <T> (

		ref		T	min,
				T	value

	)
		where T: System.IComparable
	{
		XHArgChecking.VerifyNotNulls( min, value );

		if ( value.CompareTo(min) < 0 ) {  min  =  value;  return (true);  }

		return (false);
	}

	/// <summary>
	/// Returns true only when max changes. Equal values leave max as it is and return false.
	/// </summary>
	public static bool AccountMax <T> (

		ref		T	max,
				T	value

	)
		where T: System.IComparable
	{
		XHArgChecking.VerifyNotNulls( max, value );

		if ( value.CompareTo(max) > 0 ) {  max  =  value;  return (true);  }

		return (false);
	}

	/// <summary>
	/// Both bounds are inclusive, so (5, 1, 5) is true. If lowerBound is greater than upperBound,
	/// no value satisfies both tests.
	/// </summary>
	public static bool IsBetween <T> (
		T	value ,
		T	lowerBound ,
		T	upperBound
	)
		where T: System.IComparable<T>
	{
		return (
				value.CompareTo(lowerBound) >= 0
				&&
				value.CompareTo(upperBound) <= 0
			);
	}

	/// <summary>
	/// Both bounds are exclusive, so (5, 1, 5) is false and (3, 1, 5) is true.
	/// </summary>
	public static bool IsExBetween <T> (
		T	value ,
		T	lowerBound ,
		T	upperBound
	)
		where T: System.IComparable<T>
	{
		return (
				value.CompareTo(lowerBound) > 0
				&&
				value.CompareTo(upperBound) < 0
			);
	}

	public static bool IsOneOf <T> (
				[XHOptional]	T	value		, 
		params	T[]			values
	){
		// The cast selects the callback overload. A null callback makes the search use
		// Object.Equals.
		return ( IsOneOf<T>( (XHEqualsCallback<T>) null , value , values ) );
	}

	public static int IndexOf <T> (
				[XHOptional]	T	value		, 
		params	T[]			values
	){
		return ( IndexOf<T>( (XHEqualsCallback<T>) null , value , values ) );
	}

	public static int StrictIndexOf <T> (
				[XHOptional]	T	value		, 
		params	T[]			values
	){
		return ( StrictIndexOf<T>( (XHEqualsCallback<T>) null , value , values ) );
	}

	public static bool IsOneOf <T> (

					[XHOptional]	XHEqualsCallback<T>	equalsCallback ,
					[XHOptional]	T					value		, 
			params					T[]					values

	){
		XHArgChecking.VerifyNotNull(values);

		// A match is any index other than the array's not-found index, so this must use the same
		// sentinel that IndexOf returns.
		return (
				IndexOf<T>( equalsCallback, value, values )
					!=
				XHArray.NotFoundElementIndexOf<T>(values)
			);
	}

	public static int IndexOf <T> (
	
					[XHOptional]	XHEqualsCallback<T>	equalsCallback	,
					[XHOptional]	T					value			, 
			params					T[]					values

	){
		XHArgChecking.VerifyNotNull(values);

		// Scans from the first index to the last. An empty array skips the loop and falls through
		// to the not-found index.
		for (
				int i = values.GetLowerBound(0) ;
				i <= values.GetUpperBound(0) ;
				i++
			)
		{
				// The callback always receives the searched value first and the element second,
				// which matters for callbacks that are not symmetric.
				if	(
						equalsCallback != null
						?
							equalsCallback( value, values[i] )
						:
							Object.Equals( value , values[i] )
					)
				{
					// With duplicates, the lowest matching index is returned.
					return (i);
				}
		}
		
		return (XHArray.NotFoundElementIndexOf<T>(values));
	}

	public static int StrictIndexOf <T> (
	
					[XHOptional]	XHEqualsCallback<T>	equalsCallback	,
					[XHOptional]	T					value			, 
			params					T[]					values
			
	){
		int index  =  IndexOf<T>( equalsCallback, value, values );

		// Unlike IndexOf, a miss throws here, so the caller never sees the not-found index.
		if ( index == XHArray.NotFoundElementIndexOf<T>(values) )
		{
			throw ( new XHElementNotFoundException() );
		}

		return ( index );
	}

	public static T ValueOrInvalidOperation <T> (
		T	value
	)
		where T: class
	{

		// Returns the same reference on success, so callers can use this inline.
		if ( value != null )  return ( value );

		throw  (
				new InvalidOperationException ( "Value is null." )
			);
	}

	public static void ForEach <T> (
		T[]							array		,
		XHEnumerationCallback<T>	procedure
	){
		XHArgChecking.VerifyNotNulls( array );
		XHArgChecking.VerifyNotNull( procedure );

		// Calls the procedure once per element in ascending index order. An empty array makes no
		// calls.
		for (
				int i = array.GetLowerBound(0) ;
				i <= array.GetUpperBound(0) ;
				i++
		)
		{
			procedure( array[i] );
		}
	}

	
	public static bool ForEach <T> (
		T[]								array		,
		XHContinueEnumerationCallback<T>	procedure
	){
		XHArgChecking.VerifyNotNulls( array );
		XHArgChecking.VerifyNotNull( procedure );

		for (
				int i = array.GetLowerBound(0) ;
				i <= array.GetUpperBound(0) ;
				i++
		)
		{
			// Stops at the first false. Later elements are not visited.
			if ( ! procedure( array[i] ) )  return ( false );
		}
		
		// True means every element was accepted. An empty array also yields true.
		return ( true );
	}

	
	public static void ForEach <T> (
		T[]									array		,
		XHEnumerationWithIndexCallback<T>	procedure
	){
		XHArgChecking.VerifyNotNulls( array );
		XHArgChecking.VerifyNotNull( procedure );

		for (
				int i = array.GetLowerBound(0) ;
				i <= array.GetUpperBound(0) ;
				i++
		)
		{
			procedure( array[i] , i );
		}
	}

	
	public static bool ForEach <T> (
		T[]									array		,
		XHContinueEnumerationWithIndexCallback<T>	procedure
	){
		XHArgChecking.VerifyNotNulls( array );
		XHArgChecking.VerifyNotNull( procedure );

		for (
				int i = array.GetLowerBound(0) ;
				i <= array.GetUpperBound(0) ;
				i++
		)
		{
			// The callback receives each element's own index along with the element.
			if ( ! procedure( array[i] , i ) )  return ( false );
		}
		
		return ( true );
	}

	
	public static void BackwardForEach <T> (
		T[]							array		,
		XHEnumerationCallback<T>	procedure
	){
		XHArgChecking.VerifyNotNulls( array );
		XHArgChecking.VerifyNotNull( procedure );

		// Same as the forward version but from the last index down to the first.
		for (
				int i = array.GetUpperBound(0) ;
				i >= array.GetLowerBound(0) ;
				i--
		)
		{
			procedure( array[i] );
		}
	}
	
	
	public static bool BackwardForEach <T> (
		T[]								array		,
		XHContinueEnumerationCallback<T>	procedure
	){
		XHArgChecking.VerifyNotNulls( array );
		XHArgChecking.VerifyNotNull( procedure );

		for (
				int i = array.GetUpperBound(0) ;
				i >= array.GetLowerBound(0) ;
				i--
		)
		{
			// Stops at the first false, so lower-indexed elements are skipped.
			if ( ! procedure( array[i] ) )  return ( false );
		}
		
		return ( true );
	}

	
	public static void BackwardForEach <T> (
		T[]									array		,
		XHEnumerationWithIndexCallback<T>	procedure
	){
		XHArgChecking.VerifyNotNulls( array );
		XHArgChecking.VerifyNotNull( procedure );

		for (
				int i = array.GetUpperBound(0) ;
				i >= array.GetLowerBound(0) ;
				i--
		)
		{
			procedure( array[i] , i );
		}
	}

	
	public static bool BackwardForEach <T> (
		T[]									array		,
		XHContinueEnumerationWithIndexCallback<T>	procedure
	){
		XHArgChecking.VerifyNotNulls( array );
		XHArgChecking.VerifyNotNull( procedure );

		for (
				int i = array.GetUpperBound(0) ;
				i >= array.GetLowerBound(0) ;
				i--
		)
		{
			if ( ! procedure( array[i] , i ) )  return ( false );
		}
		
		return ( true );
	}

	public static Action Nop
	{
		get
		{
			// Returns the one shared delegate built in the static constructor, so repeated reads
			// give the same instance.
			return ( _Nop_ );
		}
	}

	public static bool TrueCondition (
		[XHOptional]	object	obj
	){
		return true;
	}

	public static bool FalseCondition (
		[XHOptional]	object	obj
	){
		return false;
	}

	public static void Repeat (
		int						count,
		XHRepeatCallback	procedure
	){
		XHArgChecking.VerifyNotNull( procedure );

		// A count of zero or less makes no calls.
		for ( int i = 0 ; i < count ; i++ )
		{
			procedure();
		}
	}

	public static void RepeatWithNo (
		int						count,
		XHRepeatWithNoCallback	procedure
	){
		XHArgChecking.VerifyNotNull( procedure );

		// Numbers are 1-based: count 3 passes 1, 2 and 3.
		for ( int i = 1 ; i <= count ; i++ )
		{
			procedure( i );
		}
	}

	public static void RepeatWithIndex (
		int							count,
		XHRepeatWithIndexCallback	procedure
	){
		XHArgChecking.VerifyNotNull( procedure );

		// Indexes are 0-based: count 3 passes 0, 1 and 2.
		for ( int i = 0 ; i < count ; i++ )
		{
			procedure( i );
		}
	}

	public static bool Repeat (
		int						count,
		XHContinueRepeatCallback	procedure
	){
		XHArgChecking.VerifyNotNull( procedure );

		for ( int i = 0 ; i < count ; i++ )
		{
			// Returns false as soon as the procedure does, and skips the remaining repetitions.
			if ( ! procedure() )  return ( false );
		}

		return ( true );
	}

	public static bool RepeatWithNo (
		int							count,
		XHContinueRepeatWithNoCallback	procedure
	){
		XHArgChecking.VerifyNotNull( procedure );

		for ( int i = 1 ; i <= count ; i++ )
		{
			if ( ! procedure( i ) )  return ( false );
		}

		return ( true );
	}

	public static bool RepeatWithIndex (
		int								count,
		XHContinueRepeatWithIndexCallback	procedure
	){
		XHArgChecking.VerifyNotNull( procedure );

		for ( int i = 0 ; i < count ; i++ )
		{
			if ( ! procedure( i ) )  return ( false );
		}

		return ( true );
	}
	
	
	public static bool IsOneOf (
					[XHOptional]	object	obj		, 
			params					object[]	objects
	){
		// Same as the generic overloads but with object elements. The cast again selects the
		// callback overload.
		return ( IsOneOf( (XHEqualsCallback) null , obj , objects ) );
	}

	public static int IndexOf (
					[XHOptional]	object	obj		, 
			params					object[]	objects
	){
		return ( IndexOf( (XHEqualsCallback) null , obj , objects ) );
	}

	public static int StrictIndexOf (
					[XHOptional]	object	obj		, 
			params					object[]	objects
	){
		return ( StrictIndexOf( (XHEqualsCallback) null , obj , objects ) );
	}

	public static bool IsOneOf (

			[XHOptional]	XHEqualsCallback	equalsCallback	,
			[XHOptional]	object				obj				, 
	params					object[]			objects

	){
		XHArgChecking.VerifyNotNull( objects );

		return (
				IndexOf( equalsCallback, obj, objects )
					!=
				XHArray.NotFoundElementIndexOf(objects)
			);
	}

	public static int IndexOf (
	
			[XHOptional]	XHEqualsCallback	equalsCallback ,
			[XHOptional]	object				obj			, 
	params					object[]			objects

	){
		XHArgChecking.VerifyNotNull( objects );

		for (
				int i = objects.GetLowerBound(0) ;
				i <= objects.GetUpperBound(0) ;
				i++
			)
		{
				if	(
						equalsCallback != null
						?
							equalsCallback( obj, objects[i] )
						:
							Object.Equals( obj , objects[i] )
					)
				{
					return (i);
				}
		}
		
		return (XHArray.NotFoundElementIndexOf(objects));
	}

	public static int StrictIndexOf (
	
			[XHOptional]	XHEqualsCallback	equalsCallback ,
			[XHOptional]	object				obj			, 
	params					object[]			objects
			
	){
		int index  =  IndexOf( equalsCallback, obj, objects );

		if ( index == XHArray.NotFoundElementIndexOf(objects) )
		{
			throw ( new XHElementNotFoundException() );
		}

		return ( index );
	}


	/// <summary>
	///   Checks parameters for <c>null</c> value.
	/// </summary>
	/// 
	/// <param name="objects">
	///   Array of values to check for null.
	/// </param>
	/// 
	/// <returns>
	///   Will return 'true' if no one of the values is null, otherwise 'false'.
	/// </returns>
	///
	public static bool CheckNotNulls ( 
		params object[] objects
	)
	{
		XHArgChecking.VerifyNotNull( objects );

		// An empty array has no null element, so it yields true.
		foreach ( object  obj in objects )
		{
			if ( obj == null )  return ( false );
		}

		return ( true );
	}


	/// <summary>
	///   Checks pointers for being zeros (empty).
	/// </summary>
	/// 
	/// <param name="pointers">
	///   Array of pointers to check for zero.
	/// </param>
	/// 
	/// <returns>
	///   Will return 'true' if no one of the pointers has zero vlaue, otherwise 'false'.
	/// </returns>
	/// 
	/// <seealso cref="CheckNotZeroPointers( UIntPtr[] )"/>
	/// <seealso cref="CheckNotInvalidPointers( IntPtr[] )"/>
	///
	public static bool CheckNotZeroPointers (
		params IntPtr[] pointers
	)
	{
		XHArgChecking.VerifyNotNull( pointers );

		foreach ( IntPtr  ptr  in  pointers )
		{
			if ( ptr == System.IntPtr.Zero )  return ( false );
		}

		return ( true );
	}


	/// <summary>
	///   Checks pointers for being zeros (empty).
	/// </summary>
	/// 
	/// <param name="pointers">
	///   Array of pointers to check for zero.
	/// </param>
	/// 
	/// <returns>
	///   Will return <c>true</c> if no one of the pointers has zero vlaue, otherwise <c>false</c>.
	/// </returns>
	/// 
	/// <seealso cref="CheckNotZeroPointers( IntPtr[] )"/>
	/// <seealso cref="CheckNotInvalidPointers( UIntPtr[] )"/>
	/// 
	[CLSCompliant(false)]
	public static bool CheckNotZeroPointers (
		params UIntPtr[] pointers
	)
	{
		XHArgChecking.VerifyNotNull( pointers );

		foreach ( UIntPtr  ptr  in  pointers )
		{
			if ( ptr == UIntPtr.Zero )  return ( false );
		}

		return ( true );
	}


	/// <summary>
	///   Checks pointers for being empty.
	/// </summary>
	/// 
	/// <param name="pointers">
	///   Array of pointers to check for empty.
	/// </param>
	/// 
	/// <returns>
	///   Will return <c>true</c> if no one of the pointers has invalid vlaue, otherwise <c>false</c>.
	/// </returns>
	/// 
	/// <seealso cref="CheckNotInvalidPointers( UIntPtr[] )"/>
	/// <seealso cref="CheckNotZeroPointers( IntPtr[] )"/>
	///
	public static bool CheckNotInvalidPointers (
		params IntPtr[] pointers
	)
	{
		XHArgChecking.VerifyNotNull( pointers );

		foreach ( IntPtr  ptr  in  pointers )
		{
			// Only XHIntPtr.MinusOneValue counts as invalid here. A zero pointer passes, so use
			// CheckNotZeroPointers as well to reject both.
			if ( ptr == XHIntPtr.MinusOneValue )  return ( false );
		}

		return ( true );
	}


	/// <summary>
	///   Checks pointers for being empty.
	/// </summary>
	/// 
	/// <param name="pointers">
	///   Array of pointers to check for empty.
	/// </param>
	/// 
	/// <returns>
	///   Will return 'true' if no one of the pointers has invalid vlaue, otherwise 'false'.
	/// </returns>
	///
	/// <seealso cref="CheckNotInvalidPointers( IntPtr[] )"/>
	/// <seealso cref="CheckNotZeroPointers( UIntPtr[] )"/>
	/// 
	[CLSCompliant(false)]
	public static bool CheckNotInvalidPointers (
		params UIntPtr[] pointers
	)
	{
		XHArgChecking.VerifyNotNull( pointers );

		foreach ( UIntPtr  ptr  in  pointers )
		{
			// Only XHUIntPtr.AllBitsValue counts as invalid. Zero passes this check.
			if ( ptr == XHUIntPtr.AllBitsValue )  return ( false );
		}

		return ( true );
	}

	public static Nullable<Boolean> IntToNullableBool ( Int32 value )
	{
		// Strict mapping: 0 gives false, 1 gives true, and any other value, such as 2 or -1, gives
		// null.
		switch ( value )
		{

			case  0:  return ( false );
			
			case  1:  return ( true );
		}
		
		return ( null );
	}

	public static Nullable<Boolean> IntToNullableBool (
		Int32	value,
		Boolean	liberalVersion
	)
	{
		// The liberal form treats any positive value as true, zero as false and negatives as null.
		// For example, 2 gives true and -1 gives null.
		return  (
				! liberalVersion   ?   IntToNullableBool( value )
				:
				( value < 0   ?   (Nullable<Boolean>) null   :   (value > 0) )
			);
	}

	public static Int32 NullableBoolToInt ( Nullable<Boolean> value)
	{
		// The inverse mapping is null to -1, false to 0 and true to 1. Feeding the result back
		// through either IntToNullableBool returns the original value.
		return  (  value  !=  null   ?   ( value.Value ?  1 : 0 )   :   -1  );
	}

	public static Boolean Try ( Action operation )
	{
		XHArgChecking.VerifyNotNull( operation );

		// Any exception is swallowed and only the success flag survives. Use the overload with an
		// error out parameter to keep the exception.
		try  {   operation();   }
		catch { return (false); }

		return (true);
	}

	public static Boolean Try ( Action operation , out Exception error )
	{
		XHArgChecking.VerifyNotNull( operation );

		try 
		{ 
			operation(); 
		}
		catch ( Exception err ) 
		{
			// error is assigned on both paths, as out requires. It is null exactly when the method
			// returns true.
			error  =  err;
			return (false); 
		}

		error  =  null;
		return (true);
	}

	public static Exception Catch ( Action operation )
	{
		XHArgChecking.VerifyNotNull( operation );

		try
		{
			operation();
		}
		catch ( Exception err ) 
		{
			// Returns the caught exception instead of throwing it. A null result means the
			// operation completed.
			return (  err  );
		}

		return ( null );
	}

	public static void DoIfNotNull ( Action operation )
	{
		// A null operation is silently skipped rather than rejected.
		if ( operation != null ) operation();
	}

	private static readonly Action		_Nop_;

	/// <summary>
	/// Runs once, before the first use of any XHOps member.
	/// </summary>
	static XHOps()
	{
		_Nop_	=  delegate () {};

		LorvoZo_Core.Access();
	}

} // class XHOps


} // namespace LorvoZo /*XHC-namespace*/
