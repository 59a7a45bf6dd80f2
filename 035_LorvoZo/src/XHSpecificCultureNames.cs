/*
 * Holds specific culture names, each made of a language and a region, as string constants for use
 * wherever .NET accepts a culture name. Nothing here checks a name against the culture data that
 * is available at run time, so a name may still fail to resolve on some hosts. As with the neutral
 * names, reading a const is inlined and does not trigger the static constructor.
 */
using System;

namespace LorvoZo
{
  public static class XHSpecificCultureNames
  {

    /// <summary>
    /// Each identifier is the culture name with hyphens replaced by underscores, because a C#
    /// identifier cannot contain a hyphen. A name is made of a language subtag, an optional script
    /// subtag, then a region subtag.
    /// </summary>
    public const String af_ZA = @"af-ZA";
    public const String ar_AE = @"ar-AE";
    public const String ar_BH = @"ar-BH";
    public const String ar_DZ = @"ar-DZ";
    public const String ar_EG = @"ar-EG";
    public const String ar_IQ = @"ar-IQ";
    public const String ar_JO = @"ar-JO";
    public const String ar_KW = @"ar-KW";
    public const String ar_LB = @"ar-LB";
    public const String ar_LY = @"ar-LY";
    public const String ar_MA = @"ar-MA";
    /// <summary>
    /// arn-CL sits among the ar- entries, so the list is not strictly alphabetical by name; search
    /// it for duplicates before adding an entry rather than relying on its order.
    /// </summary>
    public const String arn_CL = @"arn-CL";
    public const String ar_OM = @"ar-OM";
    public const String ar_QA = @"ar-QA";
    public const String ar_SA = @"ar-SA";
    public const String ar_SY = @"ar-SY";
    public const String ar_TN = @"ar-TN";
    public const String ar_YE = @"ar-YE";
    public const String az_Cyrl_AZ = @"az-Cyrl-AZ";
    public const String az_Latn_AZ = @"az-Latn-AZ";
    public const String be_BY = @"be-BY";
    public const String bg_BG = @"bg-BG";
    public const String bs_Cyrl_BA = @"bs-Cyrl-BA";
    public const String bs_Latn_BA = @"bs-Latn-BA";
    public const String ca_ES = @"ca-ES";
    public const String cs_CZ = @"cs-CZ";
    public const String cy_GB = @"cy-GB";
    public const String da_DK = @"da-DK";
    public const String de_AT = @"de-AT";
    public const String de_CH = @"de-CH";
    public const String de_DE = @"de-DE";
    public const String de_LI = @"de-LI";
    public const String de_LU = @"de-LU";
    public const String dv_MV = @"dv-MV";
    public const String el_GR = @"el-GR";
    /// <summary>
    /// This is the only entry whose region is three digits rather than two letters, which is why
    /// its identifier ends in digits.
    /// </summary>
    public const String en_029 = @"en-029";
    public const String en_AU = @"en-AU";
    public const String en_BZ = @"en-BZ";
    public const String en_CA = @"en-CA";
    public const String en_GB = @"en-GB";
    public const String en_IE = @"en-IE";
    public const String en_JM = @"en-JM";
    public const String en_NZ = @"en-NZ";
    public const String en_PH = @"en-PH";
    public const String en_TT = @"en-TT";
    public const String en_US = @"en-US";
    public const String en_ZA = @"en-ZA";
    public const String en_ZW = @"en-ZW";
    public const String es_AR = @"es-AR";
    public const String es_BO = @"es-BO";
    public const String es_CL = @"es-CL";
    public const String es_CO = @"es-CO";
    public const String es_CR = @"es-CR";
    public const String es_DO = @"es-DO";
    public const String es_EC = @"es-EC";
    public const String es_ES = @"es-ES";
    public const String es_GT = @"es-GT";
    public const String es_HN = @"es-HN";
    public const String es_MX = @"es-MX";
    public const String es_NI = @"es-NI";
    public const String es_PA = @"es-PA";
    public const String es_PE = @"es-PE";
    public const String es_PR = @"es-PR";
    public const String es_PY = @"es-PY";
    public const String es_SV = @"es-SV";
    public const String es_UY = @"es-UY";
    public const String es_VE = @"es-VE";
    public const String et_EE = @"et-EE";
    public const String eu_ES = @"eu-ES";
    public const String fa_IR = @"fa-IR";
    public const String fi_FI = @"fi-FI";
    /// <summary>
    /// fil-PH, like arn-CL, kok-IN, moh-CA, the quz, sma and smj entries, smn-FI, sms-FI and
    /// syr-SY, has a three-letter language subtag.
    /// </summary>
    public const String fil_PH = @"fil-PH";
    public const String fo_FO = @"fo-FO";
    public const String fr_BE = @"fr-BE";
    public const String fr_CA = @"fr-CA";
    public const String fr_CH = @"fr-CH";
    public const String fr_FR = @"fr-FR";
    public const String fr_LU = @"fr-LU";
    public const String fr_MC = @"fr-MC";
    public const String fy_NL = @"fy-NL";
    public const String ga_IE = @"ga-IE";
    public const String gl_ES = @"gl-ES";
    public const String gu_IN = @"gu-IN";
    public const String he_IL = @"he-IL";
    public const String hi_IN = @"hi-IN";
    public const String hr_BA = @"hr-BA";
    public const String hr_HR = @"hr-HR";
    public const String hu_HU = @"hu-HU";
    public const String hy_AM = @"hy-AM";
    public const String id_ID = @"id-ID";
    public const String is_IS = @"is-IS";
    public const String it_CH = @"it-CH";
    public const String it_IT = @"it-IT";
    /// <summary>
    /// iu-Latn-CA is the only script-tagged entry outside the az, bs, sr and uz groups, where the
    /// Cyrl and Latn variants come in pairs.
    /// </summary>
    public const String iu_Latn_CA = @"iu-Latn-CA";
    public const String ja_JP = @"ja-JP";
    public const String ka_GE = @"ka-GE";
    public const String kk_KZ = @"kk-KZ";
    public const String kn_IN = @"kn-IN";
    public const String kok_IN = @"kok-IN";
    public const String ko_KR = @"ko-KR";
    public const String ky_KG = @"ky-KG";
    public const String lb_LU = @"lb-LU";
    public const String lt_LT = @"lt-LT";
    public const String lv_LV = @"lv-LV";
    public const String mi_NZ = @"mi-NZ";
    public const String mk_MK = @"mk-MK";
    public const String mn_MN = @"mn-MN";
    public const String moh_CA = @"moh-CA";
    public const String mr_IN = @"mr-IN";
    public const String ms_BN = @"ms-BN";
    public const String ms_MY = @"ms-MY";
    public const String mt_MT = @"mt-MT";
    /// <summary>
    /// Norwegian appears only as nb-NO and nn-NO; the neutral name "no" from XHNeutralCultureNames
    /// has no specific entry of its own here.
    /// </summary>
    public const String nb_NO = @"nb-NO";
    public const String nl_BE = @"nl-BE";
    public const String nl_NL = @"nl-NL";
    public const String nn_NO = @"nn-NO";
    public const String ns_ZA = @"ns-ZA";
    public const String pa_IN = @"pa-IN";
    public const String pl_PL = @"pl-PL";
    public const String pt_BR = @"pt-BR";
    public const String pt_PT = @"pt-PT";
    public const String quz_BO = @"quz-BO";
    public const String quz_EC = @"quz-EC";
    public const String quz_PE = @"quz-PE";
    public const String rm_CH = @"rm-CH";
    public const String ro_RO = @"ro-RO";
    public const String ru_RU = @"ru-RU";
    public const String sa_IN = @"sa-IN";
    public const String se_FI = @"se-FI";
    public const String se_NO = @"se-NO";
    public const String se_SE = @"se-SE";
    public const String sk_SK = @"sk-SK";
    public const String sl_SI = @"sl-SI";
    public const String sma_NO = @"sma-NO";
    public const String sma_SE = @"sma-SE";
    public const String smj_NO = @"smj-NO";
    public const String smj_SE = @"smj-SE";
    public const String smn_FI = @"smn-FI";
    public const String sms_FI = @"sms-FI";
    public const String sq_AL = @"sq-AL";
    /// <summary>
    /// Serbian has four entries, which pair up by region and differ only in the script subtag, Cyrl
    /// or Latn.
    /// </summary>
    public const String sr_Cyrl_BA = @"sr-Cyrl-BA";
    public const String sr_Cyrl_CS = @"sr-Cyrl-CS";
    public const String sr_Latn_BA = @"sr-Latn-BA";
    public const String sr_Latn_CS = @"sr-Latn-CS";
    public const String sv_FI = @"sv-FI";
    public const String sv_SE = @"sv-SE";
    public const String sw_KE = @"sw-KE";
    public const String syr_SY = @"syr-SY";
    public const String ta_IN = @"ta-IN";
    public const String te_IN = @"te-IN";
    public const String th_TH = @"th-TH";
    public const String tn_ZA = @"tn-ZA";
    public const String tr_TR = @"tr-TR";
    public const String tt_RU = @"tt-RU";
    public const String uk_UA = @"uk-UA";
    public const String ur_PK = @"ur-PK";
    public const String uz_Cyrl_UZ = @"uz-Cyrl-UZ";
    public const String uz_Latn_UZ = @"uz-Latn-UZ";
    public const String vi_VN = @"vi-VN";
    public const String xh_ZA = @"xh-ZA";
    public const String zh_CN = @"zh-CN";
    public const String zh_HK = @"zh-HK";
    public const String zh_MO = @"zh-MO";
    public const String zh_SG = @"zh-SG";
    public const String zh_TW = @"zh-TW";
    public const String zu_ZA = @"zu-ZA";

    /// <summary>
    /// As in the other classes, touching LorvoZo_Core makes its environment check run before any
    /// non-const member of this class is used.
    /// </summary>
    static XHSpecificCultureNames()
    {
      LorvoZo_Core.Access();
    }

  }

}
