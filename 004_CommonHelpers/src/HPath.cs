/*
 * Classifies and rewrites file-system paths held as strings. Most checks first strip the long-name
 * prefixes through WithoutLongNamePrefix, so '\\?\C:\x' and 'C:\x' classify alike. ToLong goes the
 * other way, adding a prefix and resolving relative paths against the current directory.
 * TryGetFullPath and TryGetRelativePath report failure instead of throwing. The Verbose message
 * prefers a resource string and falls back to in-code English or Russian text.
 */
using System;
using System.IO;

namespace CommonHelpers
{
	//##################################################################################################

	public static
	class HPath
	{
	static
	HPath()
	{
		// Touches the core before any member of this class runs.
		CommonHelpers_Core.Access();
	}

	//##################################################################################################

	public static
	class Verbose
	{
		public static
		string PATH_TO_SINGLE_FILE_OBJECT_MUST_NOT_CONTAIN_WILDCARD_CHARACTERS
		{
			get
			{
				// Resource lookup keyed by this getter; null means no resource string, so the
				// in-code text below is used.
				string result =
					HCommonHlpResources.TryGetString(
						System.Reflection.MethodBase.GetCurrentMethod());
				if( result != null ) return result;

				// UILanguage falls back to DefaultLanguage, so the default branch is reached only
				// for an enum value that has no text here.
				switch( HInCodeSupportedLanguageSelector.UILanguage )
				{
				case HInCodeSupportedLanguage.English:
					return "Path to single file object must not contain wildcard characters.";
				case HInCodeSupportedLanguage.Russian:
					return "Маршрут к единичному файловому объекту не должен содержать"
						+ " символов шаблона (маски).";
				default:
					throw HAssertionFailure.DEAD_BRANCH();
				}
			}
		}
	}

	//##################################################################################################

	public const
	string LongNamePrefix = @"\\?\";
	public const
	string LongNamePrefixWithUNC = @"\\?\UNC\";

	public static
	char[] WildcardChars
	{
		// A new array on each access, so changing the returned array affects no later call.
		get { return new char[] { '*', '?' }; }
	}

	public static
	char[] SlashChars
	{
		get { return new char[] { '\\', '/' }; }
	}

	public static
	char[] DirectorySeparatorChars
	{
		get { return new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar }; }
	}

	public static
	string DirectorySeparator
	{
		get { return Path.DirectorySeparatorChar.ToString(); }
	}

	public static
	string NetworkPathPrefix
	{
		// Two primary separators, a backslash pair on Windows; WithoutLongNamePrefix uses this to
		// rebuild a UNC head.
		get { return new string(Path.DirectorySeparatorChar, 2); }
	}

	//##################################################################################################

	public static
	bool IsWildcardChar( char ch )
	{
		return HOps.IsOneOf( ch, WildcardChars );
	}

	public static
	bool IsSlashChar( char ch )
	{
		return HOps.IsOneOf( ch, SlashChars );
	}

	public static
	bool IsDirectorySeparatorChar( char ch )
	{
		return HOps.IsOneOf( ch, DirectorySeparatorChars );
	}

	//##################################################################################################

	public static
	bool IsDriveLetterPath( string path )
	{
		// The long prefix is removed first, so '\\?\C:\x' counts. A bare 'C:' of length 2 also
		// counts, but only English letters qualify.
		path = WithoutLongNamePrefix( path );

		return
			path.Length >= 2 && HChar.IsEnglishLetter( path[0] ) && path[1] == ':';
	}

	public static
	bool IsDirSeparatorHeadedPath( string path )
	{
		// do not check whether path is not null since called method will do it

		return HString.StartsWith( WithoutLongNamePrefix( path ), DirectorySeparatorChars );
	}

	public static
	bool IsNetworkPath( string path )
	{
		path = WithoutLongNamePrefix( path );

		// '\\?\UNC\srv\x' becomes '\\srv\x' after stripping and so counts as network; either
		// separator kind works, as in '//srv'.
		return
			path.Length >= 2 && IsDirectorySeparatorChar( path[0] ) && IsDirectorySeparatorChar( path[1] );
	}

	//##################################################################################################

	public static
	string GetDirectorySeparator( bool useAltSeparatorChar )
	{
		return ( useAltSeparatorChar ? Path.AltDirectorySeparatorChar : Path.DirectorySeparatorChar ).ToString();
	}

	//##################################################################################################

	public static
	bool ContainsVolumeSeparatorChar( string path )
	{
		HArgChecking.VerifyNotNull( path );

		return path.IndexOf( Path.VolumeSeparatorChar ) >= 0;
	}

	public static
	bool ContainsDirectorySeparatorChar( string path )
	{
		HArgChecking.VerifyNotNull( path );

		return path.IndexOf( Path.DirectorySeparatorChar    ) >= 0 ||
			   path.IndexOf( Path.AltDirectorySeparatorChar ) >= 0;
	}

	public static
	bool ContainsPathSeparatorChar( string path )
	{
		HArgChecking.VerifyNotNull( path );

		return path.IndexOf( Path.PathSeparator    ) >= 0;
	}

	public static
	bool ContainsWildcardChar( string path )
	{
		HArgChecking.VerifyNotNull( path );

		return path.IndexOfAny( WildcardChars ) >= 0;
	}

	public static
	bool ContainsInvalidFileNameChar( string path )
	{
		HArgChecking.VerifyNotNull( path );

		return path.IndexOfAny( Path.GetInvalidFileNameChars() ) >= 0;
	}

	public static
	bool ContainsInvalidPathChar( string path )
	{
		HArgChecking.VerifyNotNull( path );

		return path.IndexOfAny( Path.GetInvalidPathChars() ) >= 0;
	}

	//##################################################################################################

	public static
	bool StartsWithSlash( string path )
	{
		HArgChecking.VerifyNotNull( path );

		// SlashChars is fixed to backslash and slash on every platform, whereas the
		// DirectorySeparator checks follow the Path constants.
		return path.Length > 0 && HOps.IsOneOf( path[0], SlashChars );
	}

	public static
	bool EndsWithSlash( string path )
	{
		HArgChecking.VerifyNotNull( path );

		return path.Length > 0 && HOps.IsOneOf( HString.LastChar( path ), SlashChars );
	}

	public static
	bool HasTrailingDirSeparator( string path )
	{
		HArgChecking.VerifyNotNull( path );

		// Guards the index below; an empty path has no trailing separator.
		if( path == "" ) return false;

		char lastChar = path[path.Length - 1];

		return
			lastChar == Path.DirectorySeparatorChar ||
			lastChar == Path.AltDirectorySeparatorChar;
	}

	public static
	string AppendTrailingDirSeparator( string path )
	{
		return AppendTrailingDirSeparator( path, false );
	}

	public static
	string AppendTrailingDirSeparator( string path, bool useAltSeparatorChar )
	{
		HArgChecking.VerifyNotNull( path );

		string dirSeparator = GetDirectorySeparator( useAltSeparatorChar );

		// An empty path stands for the current directory and becomes '.' plus separator rather
		// than a bare separator.
		if( path == "" ) return "." + dirSeparator;

		return HasTrailingDirSeparator( path ) ? path : path + dirSeparator;
	}

	public static
	string NormalizeDirSeparators( string path )
	{
		HArgChecking.VerifyNotNull( path );

		// Maps every alternate separator to the primary one, so 'a/b\c' becomes 'a\b\c' on
		// Windows; other characters pass through.
		var buf = new System.Text.StringBuilder();

		// do not use LINQ implicitly
		foreach( char ch in path )
			buf.Append(
				ch == Path.AltDirectorySeparatorChar ? Path.DirectorySeparatorChar : ch
			);

		return buf.ToString();
	}

	public static
	void VerifyNotContainsWildcardChars( string path )
	{
		HArgChecking.VerifyNotNull( path );

		if( ContainsWildcardChar( path ) ) throw new HIncorrectFilePathException(
			HPath.Verbose.PATH_TO_SINGLE_FILE_OBJECT_MUST_NOT_CONTAIN_WILDCARD_CHARACTERS
		);
	}

	//##################################################################################################

	public static
	bool HasLongNamePrefix( string path )
	{
		HArgChecking.VerifyNotNull( path );

		// Case-insensitive, and '\\?\UNC\' also starts with '\\?\', so this is true for both
		// prefix forms.
		return path.StartsWith(      LongNamePrefix    // not case sensitive
				,true,System.Globalization.CultureInfo.InvariantCulture );
	}

	public static
	bool HasLongNamePrefixWithUNC( string path )
	{
		HArgChecking.VerifyNotNull( path );

		return path.StartsWith(      LongNamePrefixWithUNC    // not case sensitive
				,true,System.Globalization.CultureInfo.InvariantCulture );
	}

	public static
	string ToLong( string path )
	{
		HArgChecking.VerifyNotNull( path );

		// do not normalize slashes to conform correct path combining

		if( HasLongNamePrefix(path) ) return path;

		// Examples: '' becomes '\\?\', and 'C:\x' becomes '\\?\C:\x'.
		if( path == "" || IsDriveLetterPath(path) ) return LongNamePrefix + path;

		// '\\srv\share\f' drops its two leading separators to give '\\?\UNC\srv\share\f'.
		if( IsNetworkPath(path) ) return LongNamePrefixWithUNC + path.Substring(2);

		// A path with one leading separator loses it, so '\x' becomes '\\?\x'.
		if( IsDirSeparatorHeadedPath(path) ) return LongNamePrefix + path.Substring(1);

		// is relative path

		string curDir = System.IO.Directory.GetCurrentDirectory();

		if( !IsNetworkPath(curDir) )
		{
			// For current directory 'C:\work' and path 'a.txt' the result is '\\?\C:\work\a.txt';
			// AppendTrailingDirSeparator avoids doubling a separator already present.
			if( !IsDirSeparatorHeadedPath(curDir) ) return
				LongNamePrefix + AppendTrailingDirSeparator( curDir ) + path;

			return
				LongNamePrefix + curDir.Substring(1) + Path.DirectorySeparatorChar + path;
		}

		// For current directory '\\srv\share\d' the result is '\\?\UNC\srv\share\d\' followed by
		// the path.
		return
			LongNamePrefixWithUNC + AppendTrailingDirSeparator( curDir.Substring(2) ) + path;
	}

	public static
	string WithoutLongNamePrefix( string path )
	{
		HArgChecking.VerifyNotNull( path );

		// The UNC form is tested first because HasLongNamePrefix matches it too. '\\?\UNC\srv\x'
		// becomes '\\srv\x', while '\\?\C:\x' becomes 'C:\x'.
		if( HasLongNamePrefixWithUNC( path ) ) 
			return NetworkPathPrefix + path.Substring( LongNamePrefixWithUNC.Length );

		if( HasLongNamePrefix( path ) ) return path.Substring( LongNamePrefix.Length );

		return path;
	}

	public static
	string GetFullPathIfPossible( string path )
	{
		return TryGetFullPath( path, out string fullPath ) ? fullPath : path;
	}

	public static
	bool TryGetFullPath( string path, out string fullPath )
	{
		HArgChecking.VerifyNotNull( path );

		// A long-prefixed path is taken as already full and is not passed to GetFullPath.
		if( HasLongNamePrefix(path) )
		{
			fullPath = path;
			return true;
		}

		fullPath = null;

		// Any GetFullPath exception, such as one for an empty path or invalid characters, leaves
		// fullPath null and the method returns false; GetFullPathIfPossible then hands back the
		// input.
		try
		{
			fullPath = System.IO.Path.GetFullPath( path );
		}
		catch{}

		return fullPath != null;
	}

	public static
	string GetRelativePathIfPossible( string path )
	{
		return GetRelativePathIfPossible( path, false );
	}

	public static
	string GetRelativePathIfPossible( string path, bool removeLongPrefixAnyway )
	{
		// Falls back to the input, or with removeLongPrefixAnyway to the input without its
		// long-name prefix.
		return
			TryGetRelativePath( path, out string relativePath ) ? relativePath :
			removeLongPrefixAnyway ? WithoutLongNamePrefix( path ) :
			path;
	}

	public static
	bool TryGetRelativePath( string path, out string relativePath )
	{
		HArgChecking.VerifyNotNull( path );

		relativePath = null;

		string curDir = Directory.GetCurrentDirectory(); // curDir != null for sure
		int curDirLength = curDir.Length;
		// Every string starts with an empty string, so an empty current directory would match any
		// path; it disables the relative form instead.
		if( curDirLength == 0 ) return false;

		// curDir is nonempty string as we determined

		// make path such that:
		// 1) LongNamePrefixWithUNC/LongNamePrefix are not present,
		// 2) all slashes are DirectorySeparatorChar
		path = NormalizeDirSeparators( WithoutLongNamePrefix( path ) );

		// try to remove eventual curDir head from path
		if( path.StartsWith( curDir, true, System.Globalization.CultureInfo.InvariantCulture ) )
		{
			// if path matches curDir expectation
			if( path.Length == curDirLength )
			{
				// A path equal to the current directory, ignoring case, is the empty relative
				// path.
				relativePath = "";
				return true;
			}

			// if path matches curDir + DirectorySeparator expectation
			if( path.Length > curDirLength && IsDirectorySeparatorChar( path[curDirLength] ) )
			{
				// Skips the boundary separator and any repeated ones, so with current directory
				// 'C:\work' the path 'C:\work\\a\b' yields 'a\b'.
				int index = curDirLength + 1;
				HString.SkipChars( path, DirectorySeparatorChars, ref index );

				relativePath = path.Substring( index );
				return true;
			}
		}

		// Reached when the match does not end on a separator boundary, as with 'C:\workshop\a'
		// under 'C:\work', or when the path lies elsewhere.
		return false;
	}

	//##################################################################################################
	}

	//##################################################################################################

} // namespace CommonHelpers
