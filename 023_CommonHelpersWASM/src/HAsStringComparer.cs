/*
 * Orders arbitrary objects by their string form for non-generic sorting and searching. Compare can
 * map each argument through ToStringCallback. Anything that is not a string after that counts as
 * null, nulls sort first, and two real strings go to StringComparisonCallback. Only the static
 * factories here set the properties: they choose ordinal or invariant-culture comparison, with or
 * without case, and record that choice in the flags and StringComparison next to the callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonHelpers.WASM {
    public class HAsStringComparer: IComparer {
        public bool IsOrdinal { get; private set; }
        public bool IsInvariant { get; private set; }
        public bool IgnoreCase { get; private set; }

        /// <summary>
        /// Describes the chosen mode only; Compare never reads it and uses StringComparisonCallback
        /// instead.
        /// </summary>
        public StringComparison? StringComparison { get; private set; }
        public HStringComparisonCallback StringComparisonCallback { get; private set; }
        public HToStringCallback ToStringCallback { get; private set; }

        /// <summary>
        /// Аналог сравнения строк с помощью string.Compare(st1, st2). null-строки считаются всегда меньше
        /// обычных строк
        /// </summary>
        /// <param name="o1"></param>
        /// <param name="o2"></param>
        /// <returns></returns>
        public int Compare([HOptional] object o1, [HOptional] object o2) {
            // Without a callback a non-string argument fails the 'as string' cast and counts as
            // null, so Compare(5, "a") returns -1.
            var s1 = ((this.ToStringCallback != null) ? this.ToStringCallback(o1) : o1)
                as string;
            var s2 = ((this.ToStringCallback != null) ? this.ToStringCallback(o2) : o2)
                as string;
            // Null ordering: (null, null) gives 0, (null, "a") gives -1 and ("a", null) gives +1,
            // and none of these call the callback.
            if (s1 == null) {
                if (s2 == null) {
                    return 0;
                } else {
                    return -1;
                }
            } else if (s2 == null) {
                return +1;
            } else {
                return this.StringComparisonCallback(s1, s2);
            }
        }


        /// <summary>
        /// No conversion callback, so only arguments that already are strings compare by their
        /// text.
        /// </summary>
        public static HAsStringComparer CreateOrdinal(bool ignoreCase) {
            return HAsStringComparer.CreateOrdinal(null, ignoreCase);
        }


        public static HAsStringComparer CreateInvariant(bool ignoreCase) {
            return HAsStringComparer.CreateInvariant(null, ignoreCase);
        }


        public static HAsStringComparer CreateOrdinal([HOptional] HToStringCallback toStringCallback, bool ignoreCase) {
            return new HAsStringComparer {
                IsOrdinal = true,
                IsInvariant = false,
                IgnoreCase = ignoreCase,
                StringComparison = (ignoreCase ? System.StringComparison.OrdinalIgnoreCase :
                                                     System.StringComparison.Ordinal),
                StringComparisonCallback = ((ignoreCase ?
                                                     new HStringComparisonCallback((s1, s2) => HString.CompareOrdinal(s1, s2, true)) :
                                                     new HStringComparisonCallback(HString.CompareOrdinal))),
                ToStringCallback = toStringCallback,
            };
        }


        public static HAsStringComparer CreateInvariant([HOptional] HToStringCallback toStringCallback,
            bool ignoreCase) {
            return new HAsStringComparer {
                IsOrdinal = false,
                IsInvariant = true,
                IgnoreCase = ignoreCase,
                StringComparison = (ignoreCase ? System.StringComparison.InvariantCultureIgnoreCase :
                                                     System.StringComparison.InvariantCulture),
                StringComparisonCallback = ((ignoreCase ?
                                                     new HStringComparisonCallback((s1, s2) => HString.CompareInvariant(s1, s2, true)) :
                                                     new HStringComparisonCallback(HString.CompareInvariant))),
                ToStringCallback = toStringCallback,
            };
        }
    }
}
