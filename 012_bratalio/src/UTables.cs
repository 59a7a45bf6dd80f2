/*
 * Declares delegate shapes for equality tests, predicates, string conversion, per-element
 * callbacks, per-element callbacks that return bool, and repeat callbacks. Each comes in an object
 * form and a generic form, except the repeat callbacks, which take only an int. The generic forms
 * mark T as contravariant, so an EqualsFN<object> can be assigned to an EqualsFN<string>.
 */
using System.Runtime.CompilerServices;

namespace bratalio
{
    public
    delegate
    bool EqualsFN(object? o1, object? o2);
    
    public
    delegate
    bool EqualsFN<in T>(T arg1, T arg2);

    public
    delegate
    bool ConditionFN(object obj);

    public
    delegate
    bool ConditionFN<in T>(T arg);

    public
    delegate
    string ToStringFN(object obj);

    public
    delegate
    string ToStringFN<in T>(T arg);

    public
    delegate
    void EnumerationProc(object element);

    /// <summary>
    /// EnumerationWithIndexProc and EnumerationWithNumberProc have the same parameter types. One
    /// method fits both, but a delegate of one type cannot be assigned to the other without
    /// wrapping it.
    /// </summary>
    public
    delegate
    void EnumerationWithIndexProc(object element, int idx);

    public
    delegate
    void EnumerationWithNumberProc(object element, int number);

    public
    delegate
    bool ContinueEnumerationFN(object element);

    public
    delegate
    bool ContinueEnumerationWithIndexFN(object element, int idx);

    public
    delegate
    bool ContinueEnumerationWithNumberFN(object element, int number);
        
    public
    delegate
    void EnumerationProc<in T>(T element);

    public
    delegate
    void EnumerationWithIndexProc<in T>(T element, int idx);

    public
    delegate
    void EnumerationWithNumberProc<in T>(T element, int number);

    public
    delegate
    bool ContinueEnumerationFN<in T>(T element);

    public
    delegate
    bool ContinueEnumerationWithIndexFN<in T>(T element, int idx);

    public
    delegate
    bool ContinueEnumerationWithNumberFN<in T>(T element, int number);

    public
    delegate
    void RepeatWithNumberProc(int number);

    public
    delegate
    void RepeatWithIndexProc(int idx);
}
