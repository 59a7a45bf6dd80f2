/*
 * Lists specific culture names, each pairing a language with a region and sometimes a script, as
 * string constants. Their identifiers replace each hyphen with an underscore, since hyphens are
 * not allowed in C# names. They complement the neutral names in HNeutralCultureNames, which carry
 * only the language part.
 */
namespace CommonHelpers
{
  public static class HSpecificCultureNames
  {
    /// <summary>
    /// Each value has the form language-region, as in af-ZA. The part before the first hyphen is
    /// the language, and its neutral constant, where one exists, is the matching
    /// HNeutralCultureNames value, here Afrikaans.
    /// </summary>
    public const string af_ZA = "af-ZA";

    public const string ar_AE = "ar-AE";
    public const string ar_BH = "ar-BH";
    public const string ar_DZ = "ar-DZ";
    public const string ar_EG = "ar-EG";
    public const string ar_IQ = "ar-IQ";
    public const string ar_JO = "ar-JO";
    public const string ar_KW = "ar-KW";
    public const string ar_LB = "ar-LB";
    public const string ar_LY = "ar-LY";
    public const string ar_MA = "ar-MA";
    /// <summary>
    /// Its language part is arn, not ar, so it is not an Arabic entry despite sitting among them.
    /// Code that groups names by language must split on the hyphen rather than compare the first
    /// two letters.
    /// </summary>
    public const string arn_CL = "arn-CL";
    public const string ar_OM = "ar-OM";
    public const string ar_QA = "ar-QA";
    public const string ar_SA = "ar-SA";
    public const string ar_SY = "ar-SY";
    public const string ar_TN = "ar-TN";
    public const string ar_YE = "ar-YE";

    /// <summary>
    /// A three-part name adds a script between language and region, here Cyrl and Latn for the same
    /// language and country, so the region is the last part, not the second.
    /// </summary>
    public const string az_Cyrl_AZ = "az-Cyrl-AZ";
    public const string az_Latn_AZ = "az-Latn-AZ";

    public const string be_BY = "be-BY";
    public const string bg_BG = "bg-BG";

    public const string bs_Cyrl_BA = "bs-Cyrl-BA";
    public const string bs_Latn_BA = "bs-Latn-BA";

    public const string ca_ES = "ca-ES";

    public const string cs_CZ = "cs-CZ";
    /// <summary>
    /// cy has no constant in HNeutralCultureNames, and neither do ga, mt, lb and several others, so
    /// a neutral lookup can come back empty.
    /// </summary>
    public const string cy_GB = "cy-GB";

    public const string da_DK = "da-DK";
    public const string de_AT = "de-AT";
    public const string de_CH = "de-CH";
    public const string de_DE = "de-DE";
    public const string de_LI = "de-LI";
    public const string de_LU = "de-LU";
    public const string dv_MV = "dv-MV";

    public const string el_GR = "el-GR";
    /// <summary>
    /// The region part here is three digits rather than two letters, so code that expects a
    /// two-letter region after the hyphen will not match this name.
    /// </summary>
    public const string en_029 = "en-029";
    public const string en_AU = "en-AU";
    public const string en_BZ = "en-BZ";
    public const string en_CA = "en-CA";
    public const string en_GB = "en-GB";
    public const string en_IE = "en-IE";
    public const string en_JM = "en-JM";
    public const string en_NZ = "en-NZ";
    public const string en_PH = "en-PH";
    public const string en_TT = "en-TT";
    public const string en_US = "en-US";
    public const string en_ZA = "en-ZA";
    public const string en_ZW = "en-ZW";
    public const string es_AR = "es-AR";
    public const string es_BO = "es-BO";
    public const string es_CL = "es-CL";
    public const string es_CO = "es-CO";
    public const string es_CR = "es-CR";
    public const string es_DO = "es-DO";
    public const string es_EC = "es-EC";
    public const string es_ES = "es-ES";
    public const string es_GT = "es-GT";
    public const string es_HN = "es-HN";
    public const string es_MX = "es-MX";
    public const string es_NI = "es-NI";
    public const string es_PA = "es-PA";
    public const string es_PE = "es-PE";
    public const string es_PR = "es-PR";
    public const string es_PY = "es-PY";
    public const string es_SV = "es-SV";
    public const string es_UY = "es-UY";
    public const string es_VE = "es-VE";
    public const string et_EE = "et-EE";
    public const string eu_ES = "eu-ES";

    public const string fa_IR = "fa-IR";
    public const string fil_PH = "fil-PH";
    public const string fi_FI = "fi-FI";
    public const string fo_FO = "fo-FO";
    public const string fr_BE = "fr-BE";
    public const string fr_CA = "fr-CA";
    public const string fr_CH = "fr-CH";
    public const string fr_FR = "fr-FR";
    public const string fr_LU = "fr-LU";
    public const string fr_MC = "fr-MC";
    public const string fy_NL = "fy-NL";

    public const string ga_IE = "ga-IE";
    public const string gl_ES = "gl-ES";
    public const string gu_IN = "gu-IN";

    public const string he_IL = "he-IL";
    public const string hi_IN = "hi-IN";
    /// <summary>
    /// Same language, different regions: hr-BA and hr-HR share the neutral Croatian value, so
    /// mapping a specific name to its neutral form drops the region.
    /// </summary>
    public const string hr_BA = "hr-BA";
    public const string hr_HR = "hr-HR";
    public const string hu_HU = "hu-HU";
    public const string hy_AM = "hy-AM";

    public const string id_ID = "id-ID";
    public const string is_IS = "is-IS";
    public const string it_CH = "it-CH";
    public const string it_IT = "it-IT";
    public const string iu_Latn_CA = "iu-Latn-CA";

    public const string ja_JP = "ja-JP";

    public const string ka_GE = "ka-GE";
    public const string kk_KZ = "kk-KZ";
    public const string kn_IN = "kn-IN";
    public const string kok_IN = "kok-IN";
    public const string ko_KR = "ko-KR";
    public const string ky_KG = "ky-KG";

    public const string lb_LU = "lb-LU";
    public const string lt_LT = "lt-LT";
    public const string lv_LV = "lv-LV";

    public const string mi_NZ = "mi-NZ";
    public const string mk_MK = "mk-MK";
    public const string mn_MN = "mn-MN";
    public const string moh_CA = "moh-CA";
    public const string mr_IN = "mr-IN";
    public const string ms_BN = "ms-BN";
    public const string ms_MY = "ms-MY";
    public const string mt_MT = "mt-MT";

    /// <summary>
    /// Both nb-NO and nn-NO are for Norway, but their language parts are nb and nn, neither equal
    /// to the neutral Norwegian value no. The neutral name therefore cannot be found by cutting at
    /// the hyphen.
    /// </summary>
    public const string nb_NO = "nb-NO";
    public const string nl_BE = "nl-BE";
    public const string nl_NL = "nl-NL";
    public const string nn_NO = "nn-NO";
    public const string ns_ZA = "ns-ZA";

    public const string pa_IN = "pa-IN";
    public const string pl_PL = "pl-PL";
    public const string pt_BR = "pt-BR";
    public const string pt_PT = "pt-PT";

    public const string quz_BO = "quz-BO";
    public const string quz_EC = "quz-EC";
    public const string quz_PE = "quz-PE";

    public const string rm_CH = "rm-CH";
    public const string ro_RO = "ro-RO";
    public const string ru_RU = "ru-RU";

    public const string sa_IN = "sa-IN";
    public const string se_FI = "se-FI";
    public const string se_NO = "se-NO";
    public const string se_SE = "se-SE";
    public const string sk_SK = "sk-SK";
    public const string sl_SI = "sl-SI";
    public const string sma_NO = "sma-NO";
    public const string sma_SE = "sma-SE";
    public const string smj_NO = "smj-NO";
    public const string smj_SE = "smj-SE";
    public const string smn_FI = "smn-FI";
    public const string sms_FI = "sms-FI";
    public const string sq_AL = "sq-AL";
    /// <summary>
    /// Serbian appears in four forms, two scripts times two regions; sr-Cyrl-CS and sr-Latn-CS
    /// differ only in the script part.
    /// </summary>
    public const string sr_Cyrl_BA = "sr-Cyrl-BA";
    public const string sr_Cyrl_CS = "sr-Cyrl-CS";
    public const string sr_Latn_BA = "sr-Latn-BA";
    public const string sr_Latn_CS = "sr-Latn-CS";
    public const string sv_FI = "sv-FI";
    public const string sv_SE = "sv-SE";
    public const string sw_KE = "sw-KE";
    public const string syr_SY = "syr-SY";

    public const string ta_IN = "ta-IN";
    public const string te_IN = "te-IN";
    public const string th_TH = "th-TH";
    public const string tn_ZA = "tn-ZA";
    public const string tr_TR = "tr-TR";
    public const string tt_RU = "tt-RU";

    public const string uk_UA = "uk-UA";
    public const string ur_PK = "ur-PK";
    public const string uz_Cyrl_UZ = "uz-Cyrl-UZ";
    public const string uz_Latn_UZ = "uz-Latn-UZ";

    public const string vi_VN = "vi-VN";

    public const string xh_ZA = "xh-ZA";

    /// <summary>
    /// The Chinese names use region codes, while the neutral constants are zh-CHS and zh-CHT.
    /// Taking the part before the hyphen gives zh, which is not among the neutral values.
    /// </summary>
    public const string zh_CN = "zh-CN";
    public const string zh_HK = "zh-HK";
    public const string zh_MO = "zh-MO";
    public const string zh_SG = "zh-SG";
    public const string zh_TW = "zh-TW";
    public const string zu_ZA = "zu-ZA";

    /// <summary>
    /// Runs CommonHelpers_Core.Access() before first use of the class. Reading a const is compiled
    /// into the caller as a literal, though, so merely using these names does not run this
    /// constructor.
    /// </summary>
    static HSpecificCultureNames()
    {
      CommonHelpers_Core.Access();
    }
  }
}
