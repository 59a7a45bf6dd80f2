/*
 * Classifies single characters: digits, English and Russian letters by code range, letters of a
 * culture's native alphabet, and characters the system ANSI code page can hold. An unsupported
 * culture yields null from IsNativeLetterX, which IsNativeLetter reads as false and
 * StrictIsNativeLetter turns into an exception.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Security;

namespace bratalio;

public static class chr
{
    public static int Size => Unsafe.SizeOf<char>();

    public static bool IsDecimalDigit(char ch)
    {
        return val.IsBetween(ch, '0', '9');
    }

    public static bool IsHexDigit(char ch)
    {
        return  IsDecimalDigit(ch)
             || val.IsBetween(ch, 'a', 'f')
             || val.IsBetween(ch, 'A', 'F');
    }

    public static bool IsEnglishLetter(char ch)
    {
        return val.IsBetween(ch, 'A', 'Z') || val.IsBetween(ch, 'a', 'z');
    }

    public static bool IsRussianLetter(char ch)
    {
        // Ё and ё lie outside the А–Я and а–я code ranges, so they are tested separately.
        return
        val.IsBetween(ch, 'А', 'Я') || val.IsBetween(ch, 'а', 'я') ||
        val.IsOneOf(ch, 'Ё', 'ё');
    }

    public static bool IsNativeLetter(char ch)
    {
        return IsNativeLetter(ch, CultureInfo.CurrentCulture);
    }

    public static bool IsNativeLetter(char ch, CultureInfo culture)
    {
        return IsNativeLetterX(ch, culture).GetValueOrDefault();
    }

    public static bool? IsNativeLetterX(char ch, CultureInfo culture)
    {
        culture = culture ?? CultureInfo.InvariantCulture;

        // English is matched on the name of the culture that culture.ToNeutral returns, while
        // Russian below is matched on the exact name, so only "ru-RU" selects the Russian ranges.
        switch (bratalio.culture.ToNeutral(culture).Name)
        {
            case "en": return IsEnglishLetter(ch);
        }

        switch (culture.Name)
        {
            case "ru-RU": return IsRussianLetter(ch);
        }

        return null;
    }

    [strict_result]
    public static bool StrictIsNativeLetter(char ch)
    {
        return StrictIsNativeLetter(ch, CultureInfo.CurrentCulture);
    }

    [strict_result]
    public static bool StrictIsNativeLetter(char ch, CultureInfo culture)
    {
        var checkResult = IsNativeLetterX(ch, culture);

        if (!checkResult.HasValue)
            throw bratalio.culture.NotSupportedOperationException(culture);

        return checkResult.Value;
    }

    public static bool IsInSystemACP(char ch)
    {
        int result;
        var utf8Bytes = new byte[8];

        // True only when the conversion returns a nonzero byte count and reports no default
        // character; WC_NO_BEST_FIT_CHARS stops look-alike substitutes, so an unmappable character
        // falls to the default character and gives false.
        return
        (
            w32_core.WideCharToMultiByte
            (
                codePage: (uint)w32.COD_PAGE.CP_ACP,
                flags: (uint)w32.WIDECHARTOMULTIBYTE_FLAGS.WC_NO_BEST_FIT_CHARS,
                lpWideCharStr: ch.ToString(),
                cchWideChar: -1,
                lpMultiByteStr: utf8Bytes,
                cbMultiByte: utf8Bytes.Length,
                lpDefaultChar: IntPtr.Zero,
                lpUsedDefaultChar: out result
            ) != 0 &&
            (result == 0)
        );
    }
}
