/*
 * Answers whether a culture maps to one of the in-code languages, reusing
 * HInCodeSupportedLanguageSelector.DoSelect without its default-language fallback.
 */
namespace CommonHelpers
{
	//##################################################################################################

	public static
	class HLanguage
	{
		static
		HLanguage()
		{
			CommonHelpers_Core.Access();
		}

		//
		//##########################################################################################

		public static
		bool IsInCodeSupported { get { return IsInCodeSupportedCulture( null ); } }

		public static
		bool IsInCodeSupportedCulture( [HOptional] System.Globalization.CultureInfo culture )
		{
			return IsInCodeSupportedCulture( culture, false );
		}

		public static
		bool IsInCodeSupportedCulture(
			[HOptional] System.Globalization.CultureInfo culture, bool ignoreBigCultureUsage
		)
		{
			// An unmatched culture gives false here. For 'kk' the neutral lookup fails, then
			// UseOfBigCulture maps 'kk' to 'ru', giving true. With ignoreBigCultureUsage set, the
			// same culture gives false.
			return HInCodeSupportedLanguageSelector.DoSelect( culture, ignoreBigCultureUsage ) != null;
		}
	}

	//##################################################################################################

} // namespace CommonHelpers
