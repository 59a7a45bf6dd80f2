namespace CommonHelpers
{
	//##################################################################################################

	/// <summary>
	/// Represents bi-lingual support with "in code" strings.
	/// </summary>
	public static
	class HLocal
	{
		/// <summary>
		/// Implements the bi-lingual in code constants comfortable and efficient way.
		/// </summary>
		/// <remarks>
		/// The bi-lingual support with "in code" strings supports two languages only:
		/// <list type="bullet">
		/// <item>
		///     <description>English (default one);</description>
		/// </item>
		/// <item>
		///     <description>Russian.</description>
		/// </item>
		/// </list>
		/// </remarks>
		/// <seealso cref="CommonHelpers.HLanguage"/>
		public static
		string TEXT( string englishText, string russianText )
		{
			// Both texts must be non-null, even though only one of them is returned.
			HArgChecking.VerifyNotNulls( new object[] {englishText, russianText} );

			switch( HInCodeSupportedLanguageSelector.UILanguage )
			{
			// Every language other than Russian, including DefaultLanguage when used, gets the
			// English text.
			case HInCodeSupportedLanguage.Russian: return russianText;
			}

			return englishText;
		}

		public static
		string _TXT( string englishText, string russianText ) => TEXT( englishText, russianText );
	}
}
