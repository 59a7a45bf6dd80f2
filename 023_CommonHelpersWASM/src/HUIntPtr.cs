/*
 * Applies the HUInt32 and HUInt64 helpers to native-sized unsigned integers by branching on
 * HPlatform's pointer width. With 4-byte pointers it uses the 32-bit versions and with 8-byte
 * pointers the 64-bit ones; any other width throws the exception from
 * HPlatform.CreateNotSupportedOperationException. It also provides exchange, swap and substitution
 * helpers for ref operands. Most of them lock HPlatform.ExclusiveLockObject, while the zero and
 * all-bits exchanges call HPlatform.ExclusiveLockExchange32 or 64 on 4- and 8-byte platforms.
 * AllBitsValue is fixed once by the static constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;


namespace CommonHelpers.WASM {
    [CLSCompliant(false)]
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
    public static class HUIntPtr {
        static HUIntPtr() {
            // Sets AllBitsValue to 0xFFFFFFFF for 4-byte pointers or 0xFFFFFFFFFFFFFFFF for 8-byte
            // ones, a nuint with every bit set; any other width leaves the field at its default.
            if (HPlatform.Is32BitPlatform) {
                HUIntPtr.AllBitsValue = new UIntPtr(0XFFFFFFFFU);
            } else if (HPlatform.Is64BitPlatform) {
                HUIntPtr.AllBitsValue = new UIntPtr(0XFFFFFFFFFFFFFFFFUL);
            }
        }

        /// <summary>
        /// Read by AllBitsValueSubstitution and by the lock fallback of AllBitsValueExchange; the
        /// 4- and 8-byte exchange paths write literal values instead.
        /// </summary>
        public static readonly nuint AllBitsValue;


        public static nuint Exchange([HVolatileAccess] ref nuint operand, nuint value) {
            UIntPtr res;
            // The old value is read and the new one stored under the same lock, so no other caller
            // holding that lock can run in between. Code that does not take the lock gets no such
            // ordering.
            lock (HPlatform.ExclusiveLockObject) {
                res = operand;
                operand = value;
            }
            // Returns the value operand held before the write.
            return res;
        }


        public static nuint ZeroValueExchange([HVolatileAccess] ref nuint operand) {
            UIntPtr res;

            // 4- and 8-byte platforms delegate to HPlatform.ExclusiveLockExchange32 or 64 with a
            // zero of matching width; any other width takes the lock path.
            if (HPlatform.Is32BitPlatform) {
                res = HPlatform.ExclusiveLockExchange32(ref operand, (UIntPtr)0U);
            } else if (HPlatform.Is64BitPlatform) {
                res = HPlatform.ExclusiveLockExchange64(ref operand, (UIntPtr)0UL);
            } else {
                lock (HPlatform.ExclusiveLockObject) {
                    res = operand;
                    // Fallback: inside the lock the old value is kept for return and operand is
                    // set to zero.
                    operand = (UIntPtr)0U;
                }
            }
            return res;
        }


        public static nuint AllBitsValueExchange([HVolatileAccess] ref nuint operand) {
            UIntPtr res;

            if (HPlatform.Is32BitPlatform) {
                // The literal equals AllBitsValue for each width, e.g. 0xFFFFFFFF on 4-byte
                // pointers.
                res = HPlatform.ExclusiveLockExchange32(ref operand, (UIntPtr)0XFFFFFFFFU);
            } else if (HPlatform.Is64BitPlatform) {
                res = HPlatform.ExclusiveLockExchange64(ref operand, (UIntPtr)0XFFFFFFFFFFFFFFFFUL);
            } else {
                lock (HPlatform.ExclusiveLockObject) {
                    res = operand;
                    // Only this fallback reads AllBitsValue.
                    operand = HUIntPtr.AllBitsValue;
                }
            }
            return res;
        }


        public static void Swap([HVolatileAccess] ref nuint operand_1, [HVolatileAccess] ref nuint operand_2) {
            // Both reads and both writes happen under one lock, so code that also locks
            // ExclusiveLockObject sees the swap as one step.
            lock (HPlatform.ExclusiveLockObject) {
                var buf = operand_1;
                operand_1 = operand_2;
                operand_2 = buf;
            }
        }


        public static nuint ZeroValueSubstitution(nuint value, nuint subst) {
            // Pure substitution with no locking: value 0 with subst 5 gives 5, and value 7 gives
            // 7.
            return (value != (UIntPtr)0U) ? value : subst;
        }


        public static nuint SubstiteZeroValue([HVolatileAccess] ref nuint operand, nuint subst) {
            // Only reads operand under the lock and returns the substitute; operand itself is not
            // written.
            lock (HPlatform.ExclusiveLockObject) {
                return HUIntPtr.ZeroValueSubstitution(operand, subst);
            }
        }


        public static nuint AllBitsValueSubstitution(nuint value, nuint subst) {
            // Compares against AllBitsValue, so on 8-byte platforms only 0xFFFFFFFFFFFFFFFF is
            // replaced.
            return (value != HUIntPtr.AllBitsValue) ? value : subst;
        }


        public static nuint SubstituteAllBitsValue([HVolatileAccess] ref nuint operand, nuint subst) {
            lock (HPlatform.ExclusiveLockObject) {
                return HUIntPtr.AllBitsValueSubstitution(operand, subst);
            }
        }


        public static nuint XValueSubstitution(nuint value, nuint xValue, nuint subst) {
            // Generalizes the two above: any value equal to xValue is replaced by subst.
            return (value != xValue) ? value : subst;
        }


        public static nuint SubstituteXValue([HVolatileAccess] ref nuint operand, nuint xValue, nuint subst) {
            // Same read-only pattern under the lock, with a sentinel chosen by the caller.
            lock (HPlatform.ExclusiveLockObject) {
                return HUIntPtr.XValueSubstitution(operand, xValue, subst);
            }
        }

        #region conversions

        public static string ToNormalString(nuint value) {
            // The narrowing cast loses nothing on 4-byte platforms, because nuint is 32 bits
            // there.
            if (HPlatform.Is32BitPlatform) {
                return HUInt32.ToNormalString((UInt32)value);
            } else if (HPlatform.Is64BitPlatform) {
                return HUInt64.ToNormalString((UInt64)value);
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static string ToHexString(nuint value) {
            // The prefix is included by default, and the hex text has 8 or 16 digits depending on
            // the platform.
            return HUIntPtr.ToHexString(value, true);
        }


        public static string ToHexString(nuint value, bool withPrefix) {
            if (HPlatform.Is32BitPlatform) {
                return HUInt32.ToHexString((UInt32)value, withPrefix);
            } else if (HPlatform.Is64BitPlatform) {
                return HUInt64.ToHexString((UInt64)value, withPrefix);
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static nuint HexParse(string src) {
            // Text that fits in 64 bits but not in 32, such as "100000000", parses on 8-byte
            // platforms but throws OverflowException on 4-byte ones.
            if (HPlatform.Is32BitPlatform) {
                return (UIntPtr)HUInt32.HexParse(src);
            } else if (HPlatform.Is64BitPlatform) {
                return (UIntPtr)HUInt64.HexParse(src);
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static nuint HexParse(string src, nuint def) {
            // def is narrowed to 32 bits on 4-byte platforms before being passed down.
            if (HPlatform.Is32BitPlatform) {
                return (UIntPtr)HUInt32.HexParse(src, (UInt32)def);
            } else if (HPlatform.Is64BitPlatform) {
                return (UIntPtr)HUInt64.HexParse(src, (UInt64)def);
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static nuint HexParse(string src, HHexParseOptions options) {
            // options are passed unchanged to the width-specific parser.
            if (HPlatform.Is32BitPlatform) {
                return (UIntPtr)HUInt32.HexParse(src, options);
            } else if (HPlatform.Is64BitPlatform) {
                return (UIntPtr)HUInt64.HexParse(src, options);
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static nuint HexParse(string src, HHexParseOptions options, nuint def) {
            if (HPlatform.Is32BitPlatform) {
                return (UIntPtr)HUInt32.HexParse(src, options, (UInt32)def);
            } else if (HPlatform.Is64BitPlatform) {
                return (UIntPtr)HUInt64.HexParse(src, options, (UInt64)def);
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static bool TryHexParse(string src, out nuint dst) {
            if (HPlatform.Is32BitPlatform) {
                // A width-specific local receives the parse result and is then converted into dst,
                // so dst is set on both branches.
                UInt32 arg;
                var res = HUInt32.TryHexParse(src, out arg);
                dst = (UIntPtr)arg;
                return res;
            } else if (HPlatform.Is64BitPlatform) {
                UInt64 arg;
                var res = HUInt64.TryHexParse(src, out arg);
                dst = (UIntPtr)arg;
                return res;
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static bool TryHexParse(string src, nuint def, out nuint dst) {
            if (HPlatform.Is32BitPlatform) {
                UInt32 arg;
                // def goes down narrowed to the platform width; on failure the returned dst is
                // that def.
                var res = HUInt32.TryHexParse(src, (UInt32)def, out arg);
                dst = (UIntPtr)arg;
                return res;
            } else if (HPlatform.Is64BitPlatform) {
                UInt64 arg;
                var res = HUInt64.TryHexParse(src, (UInt64)def, out arg);
                dst = (UIntPtr)arg;
                return res;
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static bool TryHexParse(string src, out nuint dst, out HParseValueException e) {
            if (HPlatform.Is32BitPlatform) {
                UInt32 arg;
                // e is filled directly by the width-specific call; dst then carries either the
                // parsed value or HInvalid.UInt32 or HInvalid.UInt64 for that width.
                var res = HUInt32.TryHexParse(src, out arg, out e);
                dst = (UIntPtr)arg;
                return res;
            } else if (HPlatform.Is64BitPlatform) {
                UInt64 arg;
                var res = HUInt64.TryHexParse(src, out arg, out e);
                dst = (UIntPtr)arg;
                return res;
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static bool TryHexParse(string src, nuint def, out nuint dst,
                out HParseValueException e) {
            if (HPlatform.Is32BitPlatform) {
                UInt32 arg;
                // def is narrowed as needed; on failure dst holds def and e the wrapped cause.
                var res = HUInt32.TryHexParse(src, (UInt32)def, out arg, out e);
                dst = (UIntPtr)arg;
                return res;
            } else if (HPlatform.Is64BitPlatform) {
                UInt64 arg;
                var res = HUInt64.TryHexParse(src, (UInt64)def, out arg, out e);
                dst = (UIntPtr)arg;
                return res;
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static bool TryHexParse(string src, HHexParseOptions options, out nuint dst) {
            if (HPlatform.Is32BitPlatform) {
                UInt32 arg;
                // Styles and culture come from options on both widths.
                var res = HUInt32.TryHexParse(src, options, out arg);
                dst = (UIntPtr)arg;
                return res;
            } else if (HPlatform.Is64BitPlatform) {
                UInt64 arg;
                var res = HUInt64.TryHexParse(src, options, out arg);
                dst = (UIntPtr)arg;
                return res;
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static bool TryHexParse(string src, HHexParseOptions options, nuint def, out nuint dst) {
            if (HPlatform.Is32BitPlatform) {
                UInt32 arg;
                // Options plus def; the bool return reports whether parsing succeeded.
                var res = HUInt32.TryHexParse(src, options, (UInt32)def, out arg);
                dst = (UIntPtr)arg;
                return res;
            } else if (HPlatform.Is64BitPlatform) {
                UInt64 arg;
                var res = HUInt64.TryHexParse(src, options, (UInt64)def, out arg);
                dst = (UIntPtr)arg;
                return res;
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static bool TryHexParse(string src, HHexParseOptions options, out nuint dst,
            out HParseValueException e) {
            if (HPlatform.Is32BitPlatform) {
                UInt32 arg;
                // Options, with the failure reported through e.
                var res = HUInt32.TryHexParse(src, options, out arg, out e);
                dst = (UIntPtr)arg;
                return res;
            } else if (HPlatform.Is64BitPlatform) {
                UInt64 arg;
                var res = HUInt64.TryHexParse(src, options, out arg, out e);
                dst = (UIntPtr)arg;
                return res;
            }
            throw HPlatform.CreateNotSupportedOperationException();
        }


        public static bool TryHexParse(string src, HHexParseOptions options, nuint def, out nuint dst,
            out HParseValueException e) {
            if (HPlatform.Is32BitPlatform) {
                UInt32 arg;
                // Most complete variant: options, def and report, still chosen by pointer width.
                var res = HUInt32.TryHexParse(src, options, (UInt32)def, out arg, out e);
                dst = (UIntPtr)arg;
                return res;
            } else if (HPlatform.Is64BitPlatform) {
                UInt64 arg;
                var res = HUInt64.TryHexParse(src, options, (UInt64)def, out arg, out e);
                dst = (UIntPtr)arg;
                return res;
            }
            // Reached only when the pointer width is neither 4 nor 8 bytes.
            throw HPlatform.CreateNotSupportedOperationException();
        }
        #endregion
    }
}
