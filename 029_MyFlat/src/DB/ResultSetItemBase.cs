using System;
using System.Reflection;
using CommonHelpers;

namespace MyFlat.DB
{
    /// <summary>
    /// Base of the items made from the rows of a result set. The query context makes one item per row
    /// while its data reader stands on that row (HQueryExecContextBase.RSetToList...); the constructor
    /// then sets each public field from the column of the same name (HResultSetReader.GET, strict: a
    /// missing column or a value of another type throws). Made outside a query, an item stays empty.
    /// </summary>
    public abstract class ResultSetItemBase : HResultSetItemBase
    {
        static readonly MethodInfo _GetMethod_ = typeof(HResultSetReader).GetMethod(nameof(HResultSetReader.GET));

        protected ResultSetItemBase()
        {
            if (!HQueryExecContextBase.HasCurrentInstance || !HQueryExecContextBase.HasDataReader)
                return;

            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                try
                {
                    field.SetValue(this, _GetMethod_.MakeGenericMethod(field.FieldType).Invoke(null, new object[] { field.Name, false }));
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException;
                }
            }
        }
    }
}
