/*
 * Settings base on ApplicationSettingsBase whose property accessors can store and read values in
 * _manualValues, keyed by the accessor's MethodBase. ProbeValues runs every public static getter
 * of ActualType, records the getter in exception context, and hands each result to ProbeValue.
 * Constructor either loads default values or rethrows the exception captured during
 * initialization.
 */
using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace CommonHelpers;

public partial class HApplicationSettingsBase: ApplicationSettingsBase
{
    private enum ValueSource
    {
        Default,
        Storage,
        Field,
    }

    public Exception? InitializationException => _initializationException;

    public T GetValue<T>(MethodBase getMethod)
    {
        // The stored object is cast to T, so a value of another type throws InvalidCastException.
        return (T)_manualValues.GetValueOrRequired(getMethod);
    }

    public void SetValue(MethodBase setMethod, object value)
    {
        _manualValues.SetValue(setMethod, value);
    }

    /// <summary>
    /// NoInlining keeps this empty method a real call that receives each getter result.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ProbeValue(object value)
    {
    }

    protected virtual Type ActualType => GetType();

    protected virtual void ProbeValues()
    {
        foreach (var p in ActualType.GetProperties(HReflection.Bindings.StaticPublicGetter)){
            var getter = p.GetGetMethod();

            if (getter == null) continue;

            using (HExceptionInfoProvider.Permanent.Part($"{getter}"))
                ProbeValue(getter.Invoke(null, HArrayOf.EmptyObjects)!);
        }
    }

    protected void Constructor(bool useDefaultValues)
    {
        // With useDefaultValues false and no stored exception, nothing is loaded here.
        if (useDefaultValues) LoadProperties(ValueSource.Default);
        else if (_initializationException != null) throw _initializationException.PrepareForPropagation();
    }
}
