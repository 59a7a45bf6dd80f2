/*
 * Holds neutral culture names as string constants. A neutral culture has a language but no region:
 * for example English is "en", while specific forms such as en-US are in XHSpecificCultureNames.
 * Reading these constants does not run the static constructor, because const values are inlined at
 * compile time.
 */
using System;

namespace LorvoZo
{
  public static class XHNeutralCultureNames
  {

    public const String Invariant = "";

    public const String Afrikaans = "af";
    public const String Albanian = "sq";
    public const String Arabic = "ar";
    public const String Armenian = "hy";
    public const String Azeri = "az";
    public const String Basque = "eu";
    public const String Belarusian = "be";
    public const String Bulgarian = "bg";
    public const String Catalan = "ca";

    /// <summary>
    /// Chinese is the only language split into two neutral names, and the only one that carries a
    /// suffix; zh-CHS and zh-CHT are older identifiers that .NET treats as aliases of zh-Hans and
    /// zh-Hant.
    /// </summary>
    public const String ChineseSimplified = @"zh-CHS";
    public const String ChineseTraditional = @"zh-CHT";

    public const String Croatian = "hr";
    public const String Czech = "cs";
    public const String Danish = "da";
    public const String Divehi = "dv";
    public const String Dutch = "nl";
    public const String English = "en";
    public const String Estonian = "et";
    public const String Faroese = "fo";
    public const String Finnish = "fi";
    public const String French = "fr";
    public const String Galician = "gl";
    public const String Georgian = "ka";
    public const String German = "de";
    public const String Greek = "el";
    public const String Gujarati = "gu";
    public const String Hebrew = "he";
    public const String Hindi = "hi";
    public const String Hungarian = "hu";
    public const String Icelandic = "is";
    public const String Indonesian = "id";
    public const String Italian = "it";
    public const String Japanese = "ja";
    public const String Kannada = "kn";
    public const String Kazakh = "kk";
    public const String Kiswahili = "sw";
    /// <summary>
    /// Konkani, like Syriac below, uses a three-letter language code because it has no two-letter
    /// one; every other entry here uses two letters.
    /// </summary>
    public const String Konkani = "kok";
    public const String Korean = "ko";
    public const String Kyrgyz = "ky";
    public const String Latvian = "lv";
    public const String Lithuanian = "lt";
    public const String Macedonian = "mk";
    public const String Malay = "ms";
    public const String Marathi = "mr";
    public const String Mongolian = "mn";
    public const String Norwegian = "no";
    public const String Persian = "fa";
    public const String Polish = "pl";
    public const String Portuguese = "pt";
    public const String Punjabi = "pa";
    public const String Romanian = "ro";
    public const String Russian = "ru";
    public const String Sanskrit = "sa";
    public const String Serbian = "sr";
    public const String Slovak = "sk";
    public const String Slovenian = "sl";
    public const String Spanish = "es";
    public const String Swedish = "sv";
    public const String Syriac = "syr";
    public const String Tamil = "ta";
    public const String Tatar = "tt";
    public const String Telugu = "te";
    public const String Thai = "th";
    public const String Turkish = "tr";
    public const String Ukrainian = "uk";
    public const String Urdu = "ur";
    public const String Uzbek = "uz";
    public const String Vietnamese = "vi";

    /// <summary>
    /// This only touches LorvoZo_Core so that its static constructor, with the operating system
    /// check, runs first; it fires only when something other than a const is accessed.
    /// </summary>
    static XHNeutralCultureNames()
    {
      LorvoZo_Core.Access();
    }

  }

}
