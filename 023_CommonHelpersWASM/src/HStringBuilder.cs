/*
 * Reads or drops the last character of a StringBuilder. LastChar throws the exception from
 * LorvoZo.CreateEmptySequenceException on an empty builder, while RemoveLastChar returns false and
 * leaves the builder unchanged.
 */
using System.Text;
using System.Diagnostics.CodeAnalysis;

namespace CommonHelpers.WASM {
    public static class HStringBuilder {
        public static char LastChar(StringBuilder sb) {
            int length = sb.Length;
            if (length > 0) {
                return sb[length - 1];
            }
            throw LorvoZo.CreateEmptySequenceException("emptyStringBuilder");
        }


        public static bool RemoveLastChar(StringBuilder sb) {
            int length = sb.Length;
            if (length > 0) {
                sb.Length = length - 1;
                return true;
            } else {
                return false;
            }
        }
    }
}
