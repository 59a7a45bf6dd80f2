using System;

using CommonHelpers;

namespace CommonHelpers
{
	/// <summary>
	/// The system utilities part that CommonHelpers.Sys loads from this assembly (SysUtilsHlp); its
	/// creation initializes this library's system part.
	/// </summary>
	internal class SysHelpers_SysUtils : ISysHelpers_SysUtils
	{
		static SysHelpers_SysUtils()
		{
			SystemLib.Access();
		}

		public SysHelpers_SysUtils()
		{
		}
	}
}
