using System;
using System.Data.SqlClient;
using System.Reflection;
using CommonHelpers;

namespace MyFlat.DB
{
    /// <summary>
    /// Base of the output data of a stored procedure. Made inside the procedure's HSP scope after it
    /// has run, with the procedure's parameters object as the scope's parameters descriptor
    /// (HQueryExecContextBase.SetParametersDescriptor), the constructor sets each public field from
    /// the output parameter that the descriptor holds in the field of the same name
    /// (HSPOutputReader.GET, strict: a NULL or a value of another type throws). Made elsewhere, the
    /// output stays empty.
    /// </summary>
    public abstract class SPOutputBase : HSPOutputBase
    {
        static readonly MethodInfo _GetMethod_ = typeof(HSPOutputReader).GetMethod(nameof(HSPOutputReader.GET));

        protected SPOutputBase()
        {
            object parameters = HQueryExecContextBase.HasCurrentInstance ? HQueryExecContextBase.GetParametersDescriptor() : null;
            if (parameters == null)
                return;

            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (parameters.GetType().GetField(field.Name, BindingFlags.Public | BindingFlags.Instance)?.GetValue(parameters) is not SqlParameter parameter)
                    continue;
                try
                {
                    field.SetValue(this, _GetMethod_.MakeGenericMethod(field.FieldType).Invoke(null, new object[] { parameter, false }));
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
        }
    }
}
