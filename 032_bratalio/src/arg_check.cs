namespace bratalio;

using System;

using static arg_check_errors;

/// <summary>
/// Provides argument validation operations.
/// </summary>
public static class arg_check {
	/// <summary>
	/// Parameter name that the _PV overloads report when the caller does not supply one.
	/// </summary>
	const string VN = "value";

	/// <summary>
	/// Check an argument for null, and return it back.
	/// </summary>
	/// <param name = "value" > The argument value, that is to be tested for null. </param>
	/// <param name = "paramName" > The name of the parameter, to blame when the argument is null. </param>
	/// <returns > The same <paramref name = "value" />. </returns>
	public static T NN<T>(T value, string paramName) {
		// Copying into a local lets the null test run once; for a non-nullable value type the
		// comparison is always false, so the value is returned unchanged.
		T nn = value;
		// paramName is itself checked with NN, so a null paramName throws ArgumentNullException
		// naming "paramName" instead of the caller's parameter.
		return nn == null ? throw new ArgumentNullException(NN(paramName, "paramName")) : nn;
	}

	/// <summary>
	/// Check an argument for an array of a values (each value of the array must not be null), and return it back.
	/// </summary>
	/// <param name = "values" > The argument value, that is to be tested. </param>
	/// <param name = "paramName" > The name of the parameter, to blame when the argument is wrong. </param>
	/// <returns > The same <paramref name = "values" />. </returns>
	public static T[] NotNulls<T>(T[] values, string paramName) => values != null && Array.TrueForAll(values, v => v != null) ? values : throw ARRAY_OF_NOT_NULL_VALUES_WAS_EXPECTED(paramName);

	/// <summary>
	/// Check an argument for non-zero value, and return it back.
	/// </summary>
	/// <param name = "value" > The argument value, that is to be tested. </param>
	/// <param name = "paramName" > The name of the parameter, to blame when the argument is null or has zero value or has zero length. </param>
	/// <returns > The same <paramref name = "value" />. </returns>
	[returns_source]
	public static T NotZero<T>(T value, string paramName) where T : struct, IEquatable<T> {
		// default is zero for numeric types and all-zero fields for other structs, so any struct
		// equal to its default is rejected.
		if(value.Equals(default)) throw NONZERO_VALUE_WAS_EXPECTED(paramName);
		return value;
	}

	[returns_source]
	public static T NotZeroB<T>(T value, string paramName) where T : struct {
		// Same rule as NotZero without IEquatable; Equals takes object here, so value and
		// default(T) are boxed for the comparison.
		if(value.Equals(default(T))) throw NONZERO_VALUE_WAS_EXPECTED(paramName);
		return value;
	}

	[returns_source]
	public static T NotNegative<T>(T value, string paramName) where T : struct, IComparable<T> {
		// Compares against default(T), so "negative" means ordered below the type's zero value.
		if(value.CompareTo(default) < 0) throw NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}

	[returns_source]
	public static T Positive<T>(T value, string paramName) where T : struct, IComparable<T> {
		// Zero itself is rejected; only values ordered strictly above default(T) pass.
		if(value.CompareTo(default) <= 0) throw POSITIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}

	[returns_source]
	public static T InRange<T>(T value, T from, T to, string paramName) where T : struct, IComparable<T> {
		// IsBetween is expected to include both ends, matching the "[from..to]" text; for example
		// bitwise.CheckBit passes 0 and 31, so 31 passes and 32 throws.
		if(!value.IsBetween(from, to)) throw NOT_IN_RANGE(paramName, from, to);
		return value;
	}
	[returns_source]
	public static int NotNegative(int value, string paramName) {
		// Zero passes; only values below zero throw.
		if(value < 0) throw NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}

	[returns_source]
	public static int Positive(int value, string paramName) {
		// Zero throws; 1 is the smallest value that passes.
		if(value <= 0) throw POSITIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}
	[returns_source]
	public static int InRange(int value, int from, int to, string paramName) {
		// Both bounds are passed into the error so the message reads, for example, "[0..31]".
		if(!value.IsBetween(from, to)) throw NOT_IN_RANGE(paramName, from, to);
		return value;
	}
	[returns_source]
	public static int GE(int value, int lower, string paramName) {
		// Inclusive lower bound: value == lower passes.
		if(value < lower) throw NOT_GREATER_THAN_OR_EQUAL_TO(paramName, lower);
		return value;
	}
	[returns_source]
	public static int GT(int value, int xLower, string paramName) {
		// Exclusive lower bound: value == xLower throws.
		if(value <= xLower) throw NOT_GREATER_THAN(paramName, xLower);
		return value;
	}

	[returns_source]
	public static int LE(int value, int upper, string paramName) {
		// Inclusive upper bound: value == upper passes.
		if(value > upper) throw NOT_LESS_THAN_OR_EQUAL_TO(paramName, upper);
		return value;
	}

	[returns_source]
	public static int LT(int value, int xUpper, string paramName) {
		// Exclusive upper bound: value == xUpper throws.
		if(value >= xUpper) throw NOT_LESS_THAN(paramName, xUpper);
		return value;
	}
	[returns_source]
	public static double NotNegative(double value, string paramName) {
		// Written as !(value >= 0) so NaN fails the test and throws; value < 0 would let NaN
		// through. -0.0 passes because it compares equal to 0.
		if(!(value >= 0)) throw NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}

	[returns_source]
	public static double Positive(double value, string paramName) {
		// The negated form rejects NaN as well as zero and negatives; positive infinity passes.
		if(!(value > 0)) throw POSITIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}
	[returns_source]
	public static double InRange(double value, double from, double to, string paramName) {
		// Whether NaN is rejected depends on how IsBetween compares doubles.
		if(!value.IsBetween(from, to)) throw NOT_IN_RANGE(paramName, from, to);
		return value;
	}
	[returns_source]
	public static double GE(double value, double lower, string paramName) {
		// Negated comparison makes NaN throw whether it is the value or the bound.
		if(!(value >= lower)) throw NOT_GREATER_THAN_OR_EQUAL_TO(paramName, lower);
		return value;
	}
	[returns_source]
	public static double GT(double value, double xLower, string paramName) {
		// Negated comparison makes NaN throw; value equal to xLower also throws.
		if(!(value > xLower)) throw NOT_GREATER_THAN(paramName, xLower);
		return value;
	}

	[returns_source]
	public static double LE(double value, double upper, string paramName) {
		// Negated comparison makes NaN throw; value equal to upper passes.
		if(!(value <= upper)) throw NOT_LESS_THAN_OR_EQUAL_TO(paramName, upper);
		return value;
	}

	[returns_source]
	public static double LT(double value, double xUpper, string paramName) {
		// Negated comparison makes NaN throw; value equal to xUpper throws.
		if(!(value < xUpper)) throw NOT_LESS_THAN(paramName, xUpper);
		return value;
	}
	[returns_source]
	public static decimal NotNegative(decimal value, string paramName) {
		// Decimal has no NaN, so a direct comparison is enough; zero passes.
		if(value < 0M) throw NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}

	[returns_source]
	public static decimal Positive(decimal value, string paramName) {
		// Zero throws; any value above 0M passes.
		if(value <= 0M) throw POSITIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}
	[returns_source]
	public static decimal InRange(decimal value, decimal from, decimal to, string paramName) {
		if(!value.IsBetween(from, to)) throw NOT_IN_RANGE(paramName, from, to);
		return value;
	}
	[returns_source]
	public static decimal GE(decimal value, decimal lower, string paramName) {
		if(value < lower) throw NOT_GREATER_THAN_OR_EQUAL_TO(paramName, lower);
		return value;
	}
	[returns_source]
	public static decimal GT(decimal value, decimal xLower, string paramName) {
		if(value <= xLower) throw NOT_GREATER_THAN(paramName, xLower);
		return value;
	}

	[returns_source]
	public static decimal LE(decimal value, decimal upper, string paramName) {
		if(value > upper) throw NOT_LESS_THAN_OR_EQUAL_TO(paramName, upper);
		return value;
	}

	[returns_source]
	public static decimal LT(decimal value, decimal xUpper, string paramName) {
		if(value >= xUpper) throw NOT_LESS_THAN(paramName, xUpper);
		return value;
	}
	[returns_source]
	public static TimeSpan NotNegative(TimeSpan value, string paramName) {
		// A zero duration passes; only negative spans throw.
		if(value < TimeSpan.Zero) throw NONNEGATIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}

	[returns_source]
	public static TimeSpan Positive(TimeSpan value, string paramName) {
		// TimeSpan.Zero throws; the smallest passing value is one tick.
		if(value <= TimeSpan.Zero) throw POSITIVE_NUMBER_WAS_EXPECTED(paramName);
		return value;
	}
	[returns_source]
	public static TimeSpan InRange(TimeSpan value, TimeSpan from, TimeSpan to, string paramName) {
		if(!value.IsBetween(from, to)) throw NOT_IN_RANGE(paramName, from, to);
		return value;
	}
	[returns_source]
	public static TimeSpan GE(TimeSpan value, TimeSpan lower, string paramName) {
		if(value < lower) throw NOT_GREATER_THAN_OR_EQUAL_TO(paramName, lower);
		return value;
	}
	[returns_source]
	public static TimeSpan GT(TimeSpan value, TimeSpan xLower, string paramName) {
		if(value <= xLower) throw NOT_GREATER_THAN(paramName, xLower);
		return value;
	}

	[returns_source]
	public static TimeSpan LE(TimeSpan value, TimeSpan upper, string paramName) {
		if(value > upper) throw NOT_LESS_THAN_OR_EQUAL_TO(paramName, upper);
		return value;
	}

	[returns_source]
	public static TimeSpan LT(TimeSpan value, TimeSpan xUpper, string paramName) {
		if(value >= xUpper) throw NOT_LESS_THAN(paramName, xUpper);
		return value;
	}
	/// <summary>
	/// DateTime has no NotNegative or Positive overloads; only range and bound checks are provided.
	/// </summary>
	[returns_source]
	public static DateTime InRange(DateTime value, DateTime from, DateTime to, string paramName) {
		if(!value.IsBetween(from, to)) throw NOT_IN_RANGE(paramName, from, to);
		return value;
	}
	[returns_source]
	public static DateTime GE(DateTime value, DateTime lower, string paramName) {
		// Compares ticks only, so two DateTimes of different Kind may compare equal.
		if(value < lower) throw NOT_GREATER_THAN_OR_EQUAL_TO(paramName, lower);
		return value;
	}
	[returns_source]
	public static DateTime GT(DateTime value, DateTime xLower, string paramName) {
		if(value <= xLower) throw NOT_GREATER_THAN(paramName, xLower);
		return value;
	}

	[returns_source]
	public static DateTime LE(DateTime value, DateTime upper, string paramName) {
		if(value > upper) throw NOT_LESS_THAN_OR_EQUAL_TO(paramName, upper);
		return value;
	}

	[returns_source]
	public static DateTime LT(DateTime value, DateTime xUpper, string paramName) {
		if(value >= xUpper) throw NOT_LESS_THAN(paramName, xUpper);
		return value;
	}

	/// <summary>
	/// Check an argument for null, and return it back.
	/// </summary>
	/// <param name = "value" > The argument value, that is to be tested for null. </param>
	/// <returns > The same <paramref name = "value" />. </returns>
	public static T NN_PV<T>(T value) => NN(value, VN);

	/// <summary>
	/// Check an argument for an array of a values (each value of the array must not be null), and return it back.
	/// </summary>
	/// <param name = "values" > The argument value, that is to be tested. </param>
	/// <returns > The same <paramref name = "values" />. </returns>
	public static T[] NotNulls_PV<T>(T[] values) => NotNulls(values, VN);

	/// <summary>
	/// Check an argument for non-zero value, and return it back.
	/// </summary>
	/// <param name = "value" > The argument value, that is to be tested. </param>
	/// <returns > The same <paramref name = "value" />. </returns>
	[returns_source]
	public static T NotZero_PV<T>(T value) where T : struct, IEquatable<T> => NotZero(value, VN);
	[returns_source]
	public static T NotZeroB_PV<T>(T value) where T : struct => NotZeroB(value, VN);
	[returns_source]
	public static T NotNegative_PV<T>(T value) where T : struct, IComparable<T> => NotNegative(value, VN);
	[returns_source]
	public static T Positive_PV<T>(T value) where T : struct, IComparable<T> => Positive(value, VN);
	[returns_source]
	public static T InRange_PV<T>(T value, T from, T to) where T : struct, IComparable<T> => InRange(value, from, to, VN);
	[returns_source]
	public static int NotNegative_PV(int value) => NotNegative(value, VN);
	[returns_source]
	public static int Positive_PV(int value) => Positive(value, VN);
	[returns_source]
	public static int InRange_PV(int value, int from, int to) => InRange(value, from, to, VN);
	[returns_source]
	public static double NotNegative_PV(double value) => NotNegative(value, VN);
	[returns_source]
	public static double Positive_PV(double value) => Positive(value, VN);
	[returns_source]
	public static double InRange_PV(double value, double from, double to) => InRange(value, from, to, VN);
	[returns_source]
	public static decimal NotNegative_PV(decimal value) => NotNegative(value, VN);
	[returns_source]
	public static decimal Positive_PV(decimal value) => Positive(value, VN);
	[returns_source]
	public static decimal InRange_PV(decimal value, decimal from, decimal to) => InRange(value, from, to, VN);
	[returns_source]
	public static TimeSpan NotNegative_PV(TimeSpan value) => NotNegative(value, VN);
	[returns_source]
	public static TimeSpan Positive_PV(TimeSpan value) => Positive(value, VN);
	[returns_source]
	public static TimeSpan InRange_PV(TimeSpan value, TimeSpan from, TimeSpan to) => InRange(value, from, to, VN);
	[returns_source]
	public static DateTime InRange_PV(DateTime value, DateTime from, DateTime to) => InRange(value, from, to, VN);
}
