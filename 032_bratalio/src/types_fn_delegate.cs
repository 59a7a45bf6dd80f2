/*
 * Declares delegate signatures shared across the library: predicates, enumeration callbacks with
 * and without a position, equality tests, numeral formatting and fatal-error hooks. Most come as a
 * pair, one over object and one generic with contravariant "in T", so a delegate written for a
 * base type fits where a derived type is expected.
 */
namespace bratalio;

public delegate System.Nullable<bool> AbortSoundFN();
public delegate bool ConditionFN(object obj);
public delegate bool ConditionFN<in T>(T arg);
public delegate bool ContinueEnumerationFN(object element);
public delegate bool ContinueEnumerationFN<in T>(T element);
public delegate bool ContinueEnumerationWithIndexFN(object element, int idx);
public delegate bool ContinueEnumerationWithIndexFN<in T>(T element, int idx);
/// <summary>
/// The WithNumber and WithIndex families share one signature; only the name of the int parameter
/// differs.
/// </summary>
public delegate bool ContinueEnumerationWithNumberFN(object element, int number);
public delegate bool ContinueEnumerationWithNumberFN<in T>(T element, int number);
public delegate void EmergencyCallback_0(FatalAttributes attr, string reportText, string reportTextWithStack);
/// <summary>
/// Through the ref parameter the callback can set or clear the termination code that the invoker
/// reads back after the call.
/// </summary>
public delegate void EmergencyCallback(FatalAttributes attr, string reportText, string reportTextWithStack, ref System.Nullable<int> terminationCode);
public delegate void EnumerationProc(object element);
public delegate void EnumerationProc<in T>(T element);
public delegate void EnumerationWithIndexProc(object element, int idx);
public delegate void EnumerationWithIndexProc<in T>(T element, int idx);
public delegate void EnumerationWithNumberProc(object element, int number);
public delegate void EnumerationWithNumberProc<in T>(T element, int number);
public delegate bool EqualsFN(object o1, object o2);
public delegate bool EqualsFN<in T>(T arg1, T arg2);
public delegate System.Nullable<int> FatalRoutine(FatalAttributes attr, FatalErrorArgs parameters);
public delegate void FatalRoutine_0(FatalAttributes attr, FatalErrorArgs parameters);
public delegate string NumeralFormattingFN(int number);
