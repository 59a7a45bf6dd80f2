/*
 * Collects small shared definitions that hold no state and call nothing: a flags enum of parsing
 * options, two plain enums, three callback shapes for numeral formatting and sound playback, and a
 * static table of named characters. The enums and delegates are contracts that other code fills
 * in. The characters are const char values that the compiler copies into every caller.
 */
using System;
namespace bratalio
{
    // ENUM-parsing options flags.
    //
    // SEE:     EnumExtensions.TryParse,  EnumExtensions.ParseR,  EnumExtensions.ParseRF
    //          EnumExtensions.Parse,  EnumExtensions.ParseF
    [Flags]
    public
    enum enum_parse_options
    {
        /// <summary>
        /// Because of [Flags], options combine bitwise: IgnoreCase | ForbidDuplicates is 3, and
        /// (opts &amp; ForbidDuplicates) != 0 tests one option. None is 0, so it cannot be tested
        /// that way; it only means that no option is set.
        /// </summary>
        None                    = 0,
        /// <summary>
        /// A new option needs its own power of two (the next free one is 4), so that every
        /// combination keeps a distinct value.
        /// </summary>
        IgnoreCase              = 1
      , ForbidDuplicates        = 2
    };
    
    /// <summary>
    /// Values rise from None at 0 to Error at 4. default(TraceMessageCategory) is None, so an unset
    /// field of this type reads as None.
    /// </summary>
    public
    enum TraceMessageCategory
    {
                        None            = 0
                      , Neutral         = 1
                      , Information     = 2
                      , Warning         = 3
                      , Error           = 4
    };

    /// <summary>
    /// Min is 0, so default(MinOrMax) and any uninitialised field of this type is Min.
    /// </summary>
    public
    enum MinOrMax
    {
                        Min             = 0
                      , Max             = 1
    };

    /// <summary>
    /// Any int can be passed, including zero and negative numbers, so an implementation has to
    /// handle the full range.
    /// </summary>
    public
    delegate
    string NumeralFormattingFN(
        int number
    );
    
    /// <summary>
    /// soundId and playbackInfo are both nullable, so an implementation has to accept null for
    /// either one.
    /// </summary>
    public
    delegate
    bool PlaySoundFN(
        string? soundId, object? playbackInfo, bool synchronously
    );
    
    /// <summary>
    /// Returns bool?, which gives three outcomes (true, false, null) where bool gives two. Callers
    /// check HasValue before reading Value.
    /// </summary>
    public
    delegate
    bool? AbortSoundFN();

    /// <summary>
    /// Each member is a const char holding one UTF-16 code unit, and the largest value is 0x266b.
    /// Every character therefore fits in a single char without a surrogate pair. Because the values
    /// are const, callers keep the old value after a change here until they are rebuilt.
    /// </summary>
    public
    static class unicode
    {
        /// <summary>
        /// The six arrows from LeftwardsArrow to UpDownArrow are consecutive (0x2190 to 0x2195).
        /// LeftwardsArrow + n for n from 0 to 5 steps through them in declared order.
        /// </summary>
        public const char LeftwardsArrow                                                 = (char)0x2190;
        public const char UpwardsArrow                                                   = (char)0x2191;
        public const char RightwardsArrow                                                = (char)0x2192;
        public const char DownwardsArrow                                                 = (char)0x2193;
        public const char LeftRightArrow                                                 = (char)0x2194;
        public const char UpDownArrow                                                    = (char)0x2195;
        /// <summary>
        /// UpDownArrowWithBase (0x21a8) lies 19 code points past UpDownArrow (0x2195), outside that
        /// run.
        /// </summary>
        public const char UpDownArrowWithBase                                            = (char)0x21a8;
        /// <summary>
        /// The five blocks from UpperHalfBlock to RightHalfBlock are spaced four apart (0x2580,
        /// 0x2584, 0x2588, 0x258c, 0x2590). UpperHalfBlock + 4*n reaches the n-th of them for n
        /// from 0 to 4.
        /// </summary>
        public const char UpperHalfBlock                                                 = (char)0x2580;
        public const char LowerHalfBlock                                                 = (char)0x2584;
        public const char FullBlock                                                      = (char)0x2588;
        public const char LeftHalfBlock                                                  = (char)0x258c;
        public const char RightHalfBlock                                                 = (char)0x2590;
        /// <summary>
        /// The three shades are consecutive (0x2591 to 0x2593) and follow RightHalfBlock directly,
        /// so LightShade + 1 is MediumShade.
        /// </summary>
        public const char LightShade                                                     = (char)0x2591;
        public const char MediumShade                                                    = (char)0x2592;
        public const char DarkShade                                                      = (char)0x2593;
        /// <summary>
        /// The shapes from BlackSquare to WhiteBullet span 0x25a0 to 0x25e6 with gaps. BlackSquare
        /// + 1 is WhiteSquare, but WhiteSquare + 1 (0x25a2) is not BlackSmallSquare (0x25aa), so
        /// offsets are not reliable here.
        /// </summary>
        public const char BlackSquare                                                    = (char)0x25a0;
        public const char WhiteSquare                                                    = (char)0x25a1;
        public const char BlackSmallSquare                                               = (char)0x25aa;
        public const char WhiteSmallSquare                                               = (char)0x25ab;
        public const char BlackRectangle                                                 = (char)0x25ac;
        /// <summary>
        /// These four shapes are spaced 8, 2 and 8 apart (0x25b2, 0x25ba, 0x25bc, 0x25c4). Cycling
        /// through them therefore needs a lookup, not a fixed step.
        /// </summary>
        public const char BlackUpPointingTriangle                                        = (char)0x25b2;
        public const char BlackRightPointingPointer                                      = (char)0x25ba;
        public const char BlackDownPointingTriangle                                      = (char)0x25bc;
        public const char BlackLeftPointingPointer                                       = (char)0x25c4;
        public const char Lonzenge                                                       = (char)0x25ca;
        public const char WhiteCircle                                                    = (char)0x25cb;
        public const char BlackCircle                                                    = (char)0x25cf;
        public const char InverseBullet                                                  = (char)0x25d8;
        public const char InverseWhiteCircle                                             = (char)0x25d9;
        public const char WhiteBullet                                                    = (char)0x25e6;
        /// <summary>
        /// Declaration order is not code-point order: these light lines at 0x2500 and above come
        /// after the 0x25a0 shapes. Code that needs the constants sorted must sort them itself. The
        /// four light corners that follow are spaced four apart, from 0x250c to 0x2518.
        /// </summary>
        public const char LightHorizontal                                                = (char)0x2500;
        public const char LightVertical                                                  = (char)0x2502;
        public const char LightDownAndRight                                              = (char)0x250c;
        public const char LightDownAndLeft                                               = (char)0x2510;
        public const char LightUpAndRight                                                = (char)0x2514;
        public const char LightUpAndLeft                                                 = (char)0x2518;
        /// <summary>
        /// The five light tees and the cross are spaced eight apart, from 0x251c to 0x253c.
        /// </summary>
        public const char LightVerticalAndRight                                          = (char)0x251c;
        public const char LightVerticalAndLeft                                           = (char)0x2524;
        public const char LightDownAndHorizontal                                         = (char)0x252c;
        public const char LightUpAndHorizontal                                           = (char)0x2534;
        public const char LightVerticalAndHorizontal                                     = (char)0x253c;
        /// <summary>
        /// The 29 double-line characters fill 0x2550 to 0x256c with no gap, in declared order. For
        /// example, DoubleHorizontal + 4 is 0x2554, which is DoubleDownAndRight.
        /// </summary>
        public const char DoubleHorizontal                                               = (char)0x2550;
        public const char DoubleVertical                                                 = (char)0x2551;
        /// <summary>
        /// From 0x2552 on, the entries come in nine groups of three (single/double, double/single,
        /// double/double) for each corner, tee and cross. So DoubleDownAndRight + 3 is
        /// DoubleDownAndLeft (0x2557).
        /// </summary>
        public const char DownSingleAndRightDouble                                       = (char)0x2552;
        public const char DownDoubleAndRightSingle                                       = (char)0x2553;
        public const char DoubleDownAndRight                                             = (char)0x2554;
        public const char DownSingleAndLeftDouble                                        = (char)0x2555;
        public const char DownDoubleAndLeftSingle                                        = (char)0x2556;
        public const char DoubleDownAndLeft                                              = (char)0x2557;
        public const char UpSingleAndRightDouble                                         = (char)0x2558;
        public const char UpDoubleAndRightSingle                                         = (char)0x2559;
        public const char DoubleUpAndRight                                               = (char)0x255a;
        public const char UpSingleAndLeftDouble                                          = (char)0x255b;
        public const char UpDoubleAndLeftSingle                                          = (char)0x255c;
        public const char DoubleUpAndLeft                                                = (char)0x255d;
        public const char VerticalSingleAndRightDouble                                   = (char)0x255e;
        public const char VerticalDoubleAndRightSingle                                   = (char)0x255f;
        public const char DoubleVerticalAndRight                                         = (char)0x2560;
        public const char VerticalSingleAndLeftDouble                                    = (char)0x2561;
        public const char VerticalDoubleAndLeftSingle                                    = (char)0x2562;
        public const char DoubleVerticalAndLeft                                          = (char)0x2563;
        public const char DownSingleAndHorizontalDouble                                  = (char)0x2564;
        public const char DownDoubleAndHorizontalSingle                                  = (char)0x2565;
        public const char DoubleDownAndHorizontal                                        = (char)0x2566;
        public const char UpSingleAndHorizontalDouble                                    = (char)0x2567;
        public const char UpDoubleAndHorizontalSingle                                    = (char)0x2568;
        public const char DoubleUpAndHorizontal                                          = (char)0x2569;
        public const char VerticalSingleAndHorizontalDouble                              = (char)0x256a;
        public const char VerticalDoubleAndHorizontalSingle                              = (char)0x256b;
        public const char DoubleVerticalAndHorizontal                                    = (char)0x256c;
        /// <summary>
        /// This run and the fractions and numerals further down lie below 0x100, so (byte)c keeps
        /// them intact. Most other constants lose their high byte in that cast: (byte)EnDash, from
        /// 0x2013, is 0x13.
        /// </summary>
        public const char InvertedExclamationMark                                        = (char)0x00a1;
        public const char BrokenSign                                                     = (char)0x00a6;
        public const char SectionSign                                                    = (char)0x00a7;
        public const char CopyrightSign                                                  = (char)0x00a9;
        public const char LeftPointingDoubleAngleQuatationMark                           = (char)0x00ab;
        public const char NotSign                                                        = (char)0x00ac;
        /// <summary>
        /// SoftHyphen usually shows no glyph except where a line breaks at it, yet it still adds
        /// one to a string's Length.
        /// </summary>
        public const char SoftHyphen                                                     = (char)0x00ad;
        public const char RegisteredSign                                                 = (char)0x00ae;
        public const char DegreeSign                                                     = (char)0x00b0;
        public const char MicroSign                                                      = (char)0x00b5;
        public const char PilcrowSign                                                    = (char)0x00b6;
        public const char MiddleDot                                                      = (char)0x00b7;
        public const char RightPointingDoubleAngleQuatationMark                          = (char)0x00bb;
        public const char InvertedQuestionMark                                           = (char)0x00bf;
        /// <summary>
        /// These four marks are consecutive (0x200c to 0x200f) and render no glyph. Each still
        /// counts as one char, so two strings that look identical can differ in Length and compare
        /// unequal.
        /// </summary>
        public const char ZeroWidthNonJoiner                                             = (char)0x200c;
        public const char ZeroWidthJoiner                                                = (char)0x200d;
        public const char LeftToRightMark                                                = (char)0x200e;
        public const char RightToLeftMark                                                = (char)0x200f;
        /// <summary>
        /// EnDash, EmDash and HorizontalBar are consecutive (0x2013 to 0x2015). None of them equals
        /// the ASCII hyphen '-' (0x2d), so a search for '-' does not find them.
        /// </summary>
        public const char EnDash                                                         = (char)0x2013;
        public const char EmDash                                                         = (char)0x2014;
        public const char HorizontalBar                                                  = (char)0x2015;
        public const char DoubleLowLine                                                  = (char)0x2017;
        /// <summary>
        /// The seven quotation marks fill 0x2018 to 0x201e with no gap. None equals the ASCII
        /// apostrophe (0x27) or double quote (0x22).
        /// </summary>
        public const char LeftSingleQuotationMark                                        = (char)0x2018;
        public const char RightSingleQuotationMark                                       = (char)0x2019;
        public const char SingleLow9QuotationMark                                        = (char)0x201a;
        public const char SingleHighReserved9QuotationMark                               = (char)0x201b;
        public const char LeftDoubleQuotationMark                                        = (char)0x201c;
        public const char RightDoubleQuotationMark                                       = (char)0x201d;
        public const char DoubleLow9QuotationMark                                        = (char)0x201e;
        public const char Dagger                                                         = (char)0x2020;
        public const char DoubleDagger                                                   = (char)0x2021;
        public const char Bullet                                                         = (char)0x2022;
        public const char HorizontalEllipsis                                             = (char)0x2026;
        /// <summary>
        /// LeftToRightEmbedding through RightToLeftOverride are the five consecutive values 0x202a
        /// to 0x202e. Like the marks above, they are invisible format characters that still count
        /// in Length.
        /// </summary>
        public const char LeftToRightEmbedding                                           = (char)0x202a;
        public const char RightToLeftEmbedding                                           = (char)0x202b;
        public const char PopDirectionalFormatting                                       = (char)0x202c;
        public const char LeftToRightOverride                                            = (char)0x202d;
        public const char RightToLeftOverride                                            = (char)0x202e;
        public const char PerMileSign                                                    = (char)0x2030;
        public const char Prima                                                          = (char)0x2032;
        public const char DoublePrima                                                    = (char)0x2033;
        /// <summary>
        /// The single angle quotation marks are adjacent (0x2039, 0x203a). The double ones, at
        /// 0x00ab and 0x00bb, are 16 apart.
        /// </summary>
        public const char SingleLeftPointingAngleQuotationMark                           = (char)0x2039;
        public const char SingleRightPointingAngleQuotationMark                          = (char)0x203a;
        public const char DoubleExclamationMark                                          = (char)0x203c;
        public const char Overline                                                       = (char)0x203e;
        public const char FractionSlash                                                  = (char)0x2044;
        /// <summary>
        /// These four format characters form two adjacent pairs, 0x206a–0x206b and 0x206e–0x206f,
        /// with two unused values between them.
        /// </summary>
        public const char InhibitSymmetricSwapping                                       = (char)0x206a;
        public const char ActivateSymmetricSwapping                                      = (char)0x206b;
        public const char NationalDigitShapes                                            = (char)0x206e;
        public const char NominalDigitShapes                                             = (char)0x206f;
        public const char CareOf                                                         = (char)0x2105;
        public const char ScriptSmallL                                                   = (char)0x2113;
        public const char NumeroSign                                                     = (char)0x2116;
        public const char TradeMarkSign                                                  = (char)0x2122;
        public const char OhmSign                                                        = (char)0x2126;
        public const char EstimatedSymbol                                                = (char)0x212e;
        /// <summary>
        /// MinusSign (0x2212) differs from the ASCII '-' and from EnDash, so text that mixes them
        /// compares unequal character by character.
        /// </summary>
        public const char PartialDifferential                                            = (char)0x2202;
        public const char Increment                                                      = (char)0x2206;
        public const char NAryProduct                                                    = (char)0x220f;
        public const char NArySummation                                                  = (char)0x2211;
        public const char MinusSign                                                      = (char)0x2212;
        public const char DivisionSlash                                                  = (char)0x2215;
        public const char BulletOperator                                                 = (char)0x2219;
        public const char SquareRoot                                                     = (char)0x221a;
        public const char Infinity                                                       = (char)0x221e;
        public const char RightAngle                                                     = (char)0x221f;
        public const char Intersection                                                   = (char)0x2229;
        public const char Integral                                                       = (char)0x222b;
        public const char AlmostEqualTo                                                  = (char)0x2248;
        /// <summary>
        /// NotEqualTo and IdenticalTO are adjacent (0x2260, 0x2261), and so are the two inequality
        /// signs below (0x2264, 0x2265). LessThatOrEqualTo + 1 is GreaterThanOrEqualTo.
        /// </summary>
        public const char NotEqualTo                                                     = (char)0x2260;
        public const char IdenticalTO                                                    = (char)0x2261;
        public const char LessThatOrEqualTo                                              = (char)0x2264;
        public const char GreaterThanOrEqualTo                                           = (char)0x2265;
        /// <summary>
        /// The fractions sit in two places: three below 0x100 (0x00bc to 0x00be) and five from
        /// 0x2153. No single offset covers them all.
        /// </summary>
        public const char VulgarFraction_OneQuarter                                      = (char)0x00bc;
        public const char VulgarFraction_OneHalf                                         = (char)0x00bd;
        public const char VulgarFraction_ThreeQuarters                                   = (char)0x00be;
        public const char VulgarFraction_OneThird                                        = (char)0x2153;
        public const char VulgarFraction_TwoThirds                                       = (char)0x2154;
        /// <summary>
        /// The eighths are consecutive (0x215b to 0x215e), so OneEighth + n for n from 0 to 3 gives
        /// one, three, five and seven eighths.
        /// </summary>
        public const char VulgarFraction_OneEighth                                       = (char)0x215b;
        public const char VulgarFraction_ThreeEighths                                    = (char)0x215c;
        public const char VulgarFraction_FiveEighths                                     = (char)0x215d;
        public const char VulgarFraction_SevenEigths                                     = (char)0x215e;
        /// <summary>
        /// Two and Three are adjacent (0x00b2, 0x00b3), but One sits at 0x00b9. One + 1 is
        /// therefore not Two, and Two - 1 is not One.
        /// </summary>
        public const char One                                                            = (char)0x00b9;
        public const char Two                                                            = (char)0x00b2;
        public const char Three                                                          = (char)0x00b3;
        /// <summary>
        /// The three faces are consecutive (0x263a to 0x263c). FemaleSign and MaleSign below are
        /// two apart (0x2640, 0x2642).
        /// </summary>
        public const char WhiteSmilingFace                                               = (char)0x263a;
        public const char BlackSmilingFace                                               = (char)0x263b;
        public const char WhiteSunWithRays                                               = (char)0x263c;
        public const char FemaleSign                                                     = (char)0x2640;
        public const char MaleSign                                                       = (char)0x2642;
        /// <summary>
        /// The four suits are not evenly spaced (0x2660, 0x2663, 0x2665, 0x2666), so index them
        /// through a lookup rather than an offset.
        /// </summary>
        public const char BlackSpadeSuit                                                 = (char)0x2660;
        public const char BlackClubSuit                                                  = (char)0x2663;
        public const char BlackHeartSuit                                                 = (char)0x2665;
        public const char BlackDiamondSuit                                               = (char)0x2666;
        /// <summary>
        /// BeamedEighthNotes (0x266b) is the largest value in the class.
        /// </summary>
        public const char EighthNote                                                     = (char)0x266a;
        public const char BeamedEighthNotes                                              = (char)0x266b;
    }
}
