using System;
using System.Globalization;

namespace LorvoZo
{
public static class XHChar
{

#region Constructors

static XHChar()
{
LorvoZo_Core.Access();
} // XHChar() static constructor

#endregion

#region Parse and Compare methods

// 07-08-2012
public static char Parse( string src )
{
return XHValueParser.Parse<char>( src );
} // Parse( src ) method


// 07-08-2012
public static char Parse( string src, char def )
{
return XHValueParser.Parse<char>( src, def );
} // Parse( src, def ) method


// 07-08-2012
public static bool TryParse( string src, out char dst )
{
return XHValueParser.TryParse<char>( src, out dst );
} // TryParse( src, dst ) method


// 07-08-2012
public static bool TryParse( string src, char def, out char dst )
{
return XHValueParser.TryParse<char>( src, def, out dst );
} // TryParse( src, def, dst ) method


// 07-08-2012
public static bool TryParse( string src, out char dst, out XHParseValueException e )
{
return XHValueParser.TryParse<char>( src, out dst, out e );
} // TryParse( src, dst, e ) method


// 07-08-2012
public static bool TryParse( string src, char def, out char dst, out XHParseValueException e )
{
return XHValueParser.TryParse<char>( src, def, out dst, out e );
} // TryParse( src, def, dst, e ) method

#endregion

#region Properties and Methods

// 07-08-2012
public static bool IsEnglishLetter( char ch )
{
return XHAscii.IsLetter( ch );
} // IsEnglishLetter() method


// 07-08-2012     // 25-10-2012
public static bool IsNativeLetter( char ch )
{
return IsNativeLetter( ch, CultureInfo.CurrentCulture );
} // IsNativeLetter() method


// 06-09-2012     // 25-10-2012
public static bool IsNativeLetter( char ch, [XHOptional] CultureInfo culture )
{
// Cultures that are not supported give false here instead of throwing.
try
   {
   return StrictIsNativeLetter( ch, culture );
   }
catch( NotSupportedException )
   {
   return false;
   }
} // IsNativeLetter() method


// 06-09-2012
[XHStrictResult]
public static bool StrictIsNativeLetter( char ch )
{
return StrictIsNativeLetter( ch, CultureInfo.CurrentCulture );
} // StrictIsNativeLetter() method


// 06-09-2012
[XHStrictResult]
public static bool StrictIsNativeLetter( char ch, [XHOptional] CultureInfo culture )
{
// A null culture falls back to the current culture.
CultureInfo actualCulture = culture ?? CultureInfo.CurrentCulture;

// Every English-based culture, whatever its region, is handled through its neutral culture.
string neutralCode = XHCultureInfo.ToNeutral( actualCulture ).Name;

switch( neutralCode )
   {
   case "en":

   return XHAscii.IsLetter( ch );
   } // switch neutralCode

string cultureCode = actualCulture.Name;

switch( cultureCode )
   {
   case "ru-RU":

   // The ranges А–Я and а–я do not include Ё and ё, so those two letters are tested separately.
   return XHOps.IsBetween( ch, 'А', 'Я' ) || XHOps.IsBetween( ch, 'а', 'я' ) ||
      XHOps.IsOneOf( ch, new char[] { 'Ё', 'ё' } );
   } // switch cultureCode

throw XHCultureInfo.CreateNotSupportedOperationException( culture );
} // StrictIsNativeLetter() method


// 07-08-2012
public static bool IsNativeOrEnglishLetter( char ch )
{
// Passing null makes StrictIsNativeLetter use the current culture.
return IsNativeOrEnglishLetter( ch, (CultureInfo)null );
} // IsNativeOrEnglishLetter() method


// 07-08-2012
public static bool IsNativeOrEnglishLetter( char ch, [XHOptional] CultureInfo culture )
{
return IsNativeLetter( ch, culture ) || IsEnglishLetter( ch );
} // IsNativeOrEnglishLetter() method


// 10-01-2014     //
public static bool IsInSystemACP( char ch )
{
int defaultCharFlag;
// Eight bytes is enough for the longest multi-byte encoding of a single char plus its terminator.
byte[] resBuffer = new byte[8];

// The no-best-fit option stops look-alike substitution, so the default-char flag is set whenever
// the char cannot be encoded exactly.
return
   Win32.WideCharToMultiByte( Win32.CP_ACP, Win32.WC_NO_BEST_FIT_CHARS,
      ch.ToString(), -1, resBuffer, resBuffer.Length, IntPtr.Zero, out defaultCharFlag ) != 0 &&

   defaultCharFlag == 0;
} // IsInSystemACP() method

#endregion

} // XHChar class

} // LorvoZo namespace
