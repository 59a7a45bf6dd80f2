using System.Linq;

namespace CommonHelpers
{
  /// <summary>
  /// Each constant is a neutral culture name with no region part; regional variants are in
  /// HSpecificCultureNames.
  /// </summary>
  public static class HNeutralCultureNames
  {
    /// <summary>
    /// A value different from any nonempty string that could be returned by any of properties of
    /// type <see cref="System.Globalization.CultureInfo"/> from namespace
    /// <see cref="System.Globalization"/>.
    /// </summary>
    /// <remarks>
    /// If no variant culture is suitable, use items of type <see cref="HSpecificCultureNames"/>.
    /// </remarks>
    public const string Invariant = "";

    /// <remarks>
    /// Not to be confused with <see cref="Arabic"/>.
    /// </remarks>
    public const string Afrikaans = "af";
    public const string Albanian = "sq";
    public const string Arabic = "ar";
    public const string Armenian = "hy";

    public const string Azeri = "az";
    /// <remarks>
    /// Belarus. Not to be confused with <see cref="Bulgarian"/>.
    /// </remarks>
    public const string Belarusian = "be";
    public const string Basque = "eu";
    /// <summary>
    /// Bulgaria.
    /// </summary>
    /// <remarks>
    /// <b>Not</b> to be confused with <see cref="Belarusian"/>.
    /// </remarks>
    public const string Bulgarian = "bg";

    /// <remarks>
    /// Not to be confused with <see cref="ChineseSimplified"/> and <see
    /// cref="ChineseTraditional"/>.
    /// </remarks>
    public const string Catalan = "ca";

    /// <summary>
    /// The "zh-CHS" and "zh-CHT" spellings are kept as written; no region-specific Chinese names
    /// are defined in this class.
    /// </summary>
    public const string ChineseSimplified = "zh-CHS";
    public const string ChineseTraditional = "zh-CHT";

    /// <remarks>
    /// Not to be confused with <see cref="Czech"/>.
    /// </remarks>
    public const string Croatian = "hr";

    /// <remarks>
    /// Not to be confused with <see cref="Croatian"/>.
    /// </remarks>
    public const string Czech = "cs";

    /// <remarks>
    /// Not to be confused with <see cref="Dutch"/>.
    /// </remarks>
    public const string Danish = "da";
    public const string Divehi = "dv";
    /// <remarks>
    /// Not to be confused with <see cref="Danish"/>.
    /// </remarks>
    public const string Dutch = "nl";

    public const string English = "en";
    public const string Estonian = "et";
    public const string Faroese = "fo";
    public const string Finnish = "fi";
    public const string French = "fr";

    public const string Galician = "gl";
    public const string Georgian = "ka";
    public const string German = "de";

    /// <summary>
    /// Greece.
    /// </summary>
    /// <remarks>
    /// Not to be confused with <see cref="German"/>.
    /// </remarks>
    public const string Greek = "el";

    /// <remarks>
    /// India.
    /// </remarks>
    public const string Gujarati = "gu";

    public const string Hebrew = "he";
    public const string Hindi = "hi";
    public const string Hungarian = "hu";
    public const string Icelandic = "is";
    public const string Indonesian = "id";
    public const string Italian = "it";

    public const string Japanese = "ja";
    public const string Kannada = "kn";
    public const string Kazakh = "kk";

    public const string Kiswahili = "sw";
    public const string Konkani = "kok";
    public const string Korean = "ko";
    public const string Kyrgyz = "ky";

    public const string Latvian = "lv";
    public const string Lithuanian = "lt";

    public const string Macedonian = "mk";
    public const string Malay = "ms";
    public const string Marathi = "mr";
    public const string Mongolian = "mn";

    /// <summary>
    /// Only the neutral "no" is defined here; the regional Norwegian names nb-NO and nn-NO are in
    /// HSpecificCultureNames.
    /// </summary>
    public const string Norwegian = "no";

    public const string Persian = "fa";
    public const string Polish = "pl";
    public const string Portuguese = "pt";
    public const string Punjabi = "pa";

    public const string Romanian = "ro";

    /// <summary>
    /// Russia.
    /// </summary>
    /// <remarks>
    /// Not to be confused with <see cref="Romanian"/>.
    /// </remarks>
    public const string Russian = "ru";

    public const string Sanskrit = "sa";
    public const string Serbian = "sr";
    public const string Slovak = "sk";
    public const string Slovenian = "sl";
    public const string Spanish = "es";
    public const string Swedish = "sv";
    public const string Syriac = "syr";

    public const string Tamil = "ta";
    public const string Tatar = "tt";
    public const string Telugu = "te";
    public const string Thai = "th";
    public const string Turkish = "tr";

    /// <remarks>
    /// Ukraine.
    /// </remarks>
    public const string Ukrainian = "uk";
    public const string Urdu = "ur";
    public const string Uzbek = "uz";
    public const string Vietnamese = "vi";

    /// <summary>
    /// Every helper class calls CommonHelpers_Core.Access() from its static constructor, so the
    /// first use of any constant-holding class runs that step first.
    /// </summary>
    static HNeutralCultureNames()
    {
      CommonHelpers_Core.Access();
    }
  }
}
