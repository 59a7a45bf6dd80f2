using System;

namespace LorvoZo
{
    /// <summary>
    /// <para>Provides general checking of generic types.</para>
    /// </summary>
    public static class XHGenericTypeChecking
    {
        static XHGenericTypeChecking()
        {
            LorvoZo_Core.Access();
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> is not of the <typeparamref name="TComparand"/>
        /// type and the <paramref name="type"/> doesn't inherits from <typeparamref name="TComparand"/>.</para>
        /// </summary>
        public static void VerifyTypeOf<TComparand>(Type type)
        {
            // The comparand comes from the type argument; the rules are those of the Type
            // overload.
            VerifyTypeOf(type, typeof(TComparand));
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> is not of the <paramref name="comparandType"/>
        /// type and the <paramref name="type"/> doesn't inherits from <paramref name="comparandType"/>.</para>
        /// </summary>
        public static void VerifyTypeOf(Type type, Type comparandType)
        {
            // Both types must be non-null. Whether the same type or a derived one is accepted is
            // decided by XHType.IsTypeOf.
            XHArgChecking.VerifyNotNulls(type, comparandType);
            if (!XHType.IsTypeOf(type, comparandType))
                throw XHGenericTypeExceptionCreator.Create("Generic type is not \"{0}\" type.", comparandType);
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> doesn't represent a reference type.</para>
        /// </summary>
        public static void VerifyByRef(Type type)
        {
            XHArgChecking.VerifyNotNull(type);
            if (type.IsValueType) throw new XHGenericTypeException("Generic type is not reference type.");
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> doesn't represent a value type.</para>
        /// </summary>
        public static void VerifyValueType(Type type)
        {
            XHArgChecking.VerifyNotNull(type);
            // Enums and Nullable<T> are value types too, so they pass this check.
            if (!type.IsValueType) throw new XHGenericTypeException("Generic type is not value type.");
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> doesn't represent an enumeration.</para>
        /// </summary>
        public static void VerifyEnum(Type type)
        {
            // With a null restriction, any enumeration passes, flags or not.
            VerifyEnum(type, null);
        }

        /// <summary>
        /// <para>Throws if:</para>
        /// <list type="bullet">
        /// <item>The <paramref name="type"/> doesn't represent an enumeration;</item>
        /// <item>or <paramref name="flagsEnumerationRestriction"/> is <c>true</c> and the <paramref name="type"/> doesn't represent a nonflags enumeration;</item>
        /// <item>or <paramref name="flagsEnumerationRestriction"/> is <c>false</c> and the <paramref name="type"/> doesn't represent a flags enumeration.</item>
        /// </list>
        /// </summary>
        public static void VerifyEnum(Type type, bool? flagsEnumerationRestriction)
        {
            XHArgChecking.VerifyNotNull(type);
            // Non-enums are rejected first, so the flags test only ever runs on enum types. A
            // non-null restriction must equal XHEnum.IsFlagsEnumeration(type), and the message
            // names the kind that was demanded.
            if (!type.IsEnum)
                throw new XHGenericTypeException("Generic type is not enumeration.");
            else if (flagsEnumerationRestriction != null && flagsEnumerationRestriction.Value != XHEnum.IsFlagsEnumeration(type))
                throw new XHGenericTypeException(flagsEnumerationRestriction.Value ? "Generic type is not flags enumeration." : "Generic type is not nonflags enumeration.");
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> doesn't represent a flags enumeration.</para>
        /// </summary>
        public static void VerifyFlagsEnum(Type type)
        {
            // Passes true, so XHEnum.IsFlagsEnumeration(type) must hold.
            VerifyEnum(type, true);
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> doesn't represent a standard value type.</para>
        /// </summary>
        public static void VerifyStdValueType(Type type)
        {
            XHArgChecking.VerifyNotNull(type);
            // Which types count is decided by XHType alone; this method and the number checks
            // below only map a false result to XHGenericTypeException.
            if (!XHType.IsStdValue(type)) throw new XHGenericTypeException("Generic type is not standard value type.");
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> doesn't represent an integral number.</para>
        /// </summary>
        public static void VerifyIntegralNumber(Type type)
        {
            XHArgChecking.VerifyNotNull(type);
            if (!XHType.IsIntegralNumber(type)) throw new XHGenericTypeException("Generic type is not integral number type.");
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> doesn't represent an integral signed number.</para>
        /// </summary>
        public static void VerifyIntegralSignedlNumber(Type type)
        {
            XHArgChecking.VerifyNotNull(type);
            if (!XHType.IsIntegralSignedNumber(type)) throw new XHGenericTypeException("Generic type is not integral signed number type.");
        }

        /// <summary>
        /// <para>Throws if the <paramref name="type"/> doesn't represent an integral unsigned number.</para>
        /// </summary>
        public static void VerifyIntegralUnsignedNumber(Type type)
        {
            XHArgChecking.VerifyNotNull(type);
            if (!XHType.IsIntegralUnsignedNumber(type)) throw new XHGenericTypeException("Generic type is not integral unsigned number type.");
        }
    }
}
