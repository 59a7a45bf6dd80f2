using System;
using System.Collections.Concurrent; // for ConcurrentDictionary

namespace CommonHelpers
{
	//##################################################################################################

	/// <summary>
	/// Implements mechanism that selects supported in-code language by side of current culture.
	/// </summary>
	public static
	class HInCodeSupportedLanguageSelector
	{
		static
		HInCodeSupportedLanguageSelector()
		{
			// The default mapping is filled once here, and callers can change it later through
			// UseOfBigCulture.
			CommonHelpers_Core.Access();

			//
			// init 'UseOfBigCulture'
			//

			UseOfBigCulture_Default();
		}

		//
		// customizing
		//

		private static volatile HInCodeSupportedLanguage _DefaultLanguage_ = HInCodeSupportedLanguage.English;

		public static
		HInCodeSupportedLanguage DefaultLanguage
		{
			get { return _DefaultLanguage_; }
			set { _DefaultLanguage_ = value; }
		}

		private static ConcurrentDictionary<string,string> _UseOfBigCulture_
			= new ConcurrentDictionary<string,string>();

		public static
		HInCodeSupportedLanguage UILanguage
		{
			// This is read again on each call, so it follows changes to the thread's UI culture.
			get { return Select( System.Globalization.CultureInfo.CurrentUICulture ); }
		}

		public static
		ConcurrentDictionary<string,string> UseOfBigCulture
		{
			get { return _UseOfBigCulture_; }
		}

		public static
		HInCodeSupportedLanguage Select( [HOptional] System.Globalization.CultureInfo culture )
		{
			return Select( culture, false );
		}

		public static
		HInCodeSupportedLanguage Select(
			[HOptional] System.Globalization.CultureInfo culture, bool ignoreBigCultureUsage
		)
		{
			HInCodeSupportedLanguage? language = DoSelect( culture, ignoreBigCultureUsage );
			return language ?? DefaultLanguage;
		}

		internal
		static
		HInCodeSupportedLanguage? DoSelect(
			[HOptional] System.Globalization.CultureInfo culture, bool ignoreBigCultureUsage
		)
		{
			// Null culture means unsupported, so Select falls back to DefaultLanguage.
			if( culture == null ) return null;

			string cultureNeutralName = HCultureInfo.ToNeutral( culture ).Name;

			{
				HInCodeSupportedLanguage? language = GetLanguageByCultureName( cultureNeutralName );
				if( language != null ) return language;
			}

			//
			// try to use bigger language
			//

			if( ignoreBigCultureUsage ) return null;

			// apply optional global bigger language by meaning environment variable 'NLS_BigLanguageName'

			if(GetBigLanguageFromEnvironment( out HInCodeSupportedLanguage? bigLanguage, out bool unknownLanguageNameEncountered ))
			{
				return bigLanguage;
			}

			// An unknown name in the variable turns off the mapping, so the culture is treated as
			// unsupported.
			if( unknownLanguageNameEncountered ) return null;

			// bigger parent language replacement is supported by additionable *full* culture naming as well

			string replacingCultureFullName;
			// A full culture name such as "kk-KZ" is checked before its neutral name "kk".
			if( UseOfBigCulture.TryGetValue( culture.Name, out replacingCultureFullName ) )
			{
				HInCodeSupportedLanguage? language = GetLanguageByCultureName( replacingCultureFullName ); // can be 'null'
				if( language != null ) return language;
			}

			// bigger parent language replacement is usually supported by culture neutral naming

			if( UseOfBigCulture.TryGetValue( cultureNeutralName, out replacingCultureFullName ) )
			{
				HInCodeSupportedLanguage? language = GetLanguageByCultureName( replacingCultureFullName ); // can be 'null'
				if( language != null ) return language;
			}

			// current culture should be considered unsupported
			return null;
		}

		private
		static
		HInCodeSupportedLanguage? GetLanguageByCultureName( [HOptional] string cultureNeutralName )
		{
			// Only the exact lowercase names "en" and "ru" are recognized.
			switch( cultureNeutralName )
			{
			case "en": return HInCodeSupportedLanguage.English;
			case "ru": return HInCodeSupportedLanguage.Russian;
			}

			return null;
		}

		private
		static
		bool GetBigLanguageFromEnvironment(out HInCodeSupportedLanguage? languare, out bool unknownLanguageNameEncountered)
		{
			languare = null;
			unknownLanguageNameEncountered = false;

			string languareName = Environment.GetEnvironmentVariable( "NLS_BigLanguageName" );
			if( languareName == null ) return false;

			// Only trailing whitespace is removed; the name is compared without case.
			languareName = languareName.TrimEnd(); // avoid possible garbage
			if( HString.Equals( languareName, "English", true ) ) languare = HInCodeSupportedLanguage.English;
		    else if( HString.Equals( languareName, "Russian", true ) ) languare = HInCodeSupportedLanguage.Russian;

			unknownLanguageNameEncountered = !languare.HasValue;

			return languare != null;
		}

		private static
		void UseOfBigCulture_Default()
		{
			// Armenian - Russian
			UseOfBigCulture["hy"] = "ru";
			// Azerbaijani - Russian
			UseOfBigCulture["az"] = "ru";
			// Belarusian - Russian
			UseOfBigCulture["be"] = "ru";
			// Kazakh - Russian
			UseOfBigCulture["kk"] = "ru";
			// Kyrgyz - Russian
			UseOfBigCulture["ky"] = "ru";
			// Mongolian - Russian
			UseOfBigCulture["mn"] = "ru";
			// Uzbek - Russian
			UseOfBigCulture["uz"] = "ru";
		}
	}

	//##################################################################################################

} // namespace CommonHelpers
