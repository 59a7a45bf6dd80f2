/*
 * Adapts the non-generic case-insensitive comparer, fixed to the invariant culture, to
 * IComparer<string> for sorting file and folder names; Instance builds a fresh object on every
 * read.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace SqlCatPP
{
	class CaseInsensitiveComparerStr : IComparer<string>
	{
		private readonly CaseInsensitiveComparer _Comparer_ =
			new CaseInsensitiveComparer(CultureInfo.InvariantCulture);

		int IComparer<string>.Compare(string str_1, string str_2)
		{
			return _Comparer_.Compare(str_1, str_2);
		}

		public static CaseInsensitiveComparerStr Instance
		{
			get { return new CaseInsensitiveComparerStr(); }
		}
	}
}
