/*
 * Reads or removes the last character of a StringBuilder. On an empty builder LastChar throws,
 * while RemoveLastChar returns false and changes nothing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using JetBrains.Annotations;

namespace CommonHelpers
{
	public static class HStringBuilder
	{
		/// <exception cref="InvalidOperationException">Последовательность пуста.</exception>
		public static char LastChar(StringBuilder sb)
		{
			HArgChecking.VerifyNotNull(sb);
			if (sb.Length == 0) throw new InvalidOperationException(
				"Attempt to extract last character from empty string builder.");
			return sb[sb.Length - 1];
		}

		public static bool RemoveLastChar(StringBuilder sb)
		{
			HArgChecking.VerifyNotNull(sb);
			if (sb.Length == 0) return false;
			// Lowering Length by one cuts off the last character in place.
			sb.Length--;
			return true;
		}

		// +

		static HStringBuilder()
		{
			CommonHelpers_Core.Access();
		}
	}
}
