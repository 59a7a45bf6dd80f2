/*
 * Collects named char constants for Unicode characters, grouped as arrows, block elements,
 * squares, triangles, circles, box-drawing lines, punctuation and quotation marks, invisible
 * formatting and bidirectional controls, math operators, fractions, superscript digits and
 * miscellaneous symbols. Every value lies in the Basic Multilingual Plane, so each fits in one
 * UTF-16 char. Because they are const, the compiler copies their values into the calling code;
 * reading them never runs the static constructor, and if a value changes, any dependent assembly
 * must be recompiled to see it. The two Normalize overloads check the string for null and then
 * replace the caller's variable with its Unicode-normalized form through ref.
 */
using System;
using System.Text;
namespace LorvoZo
{
    // see: http://www.unicode.org/charts/
    // see: http://en.wikipedia.org/wiki/List_of_Unicode_characters
    // see: http://www.fileformat.info/info/unicode/char/261d/index.htm
    // see: http://www.fileformat.info/info/unicode/char/270c/index.htm
    public static class XHUnicode
	{
		#region Fields

		// Arrows
		public const char LeftwardsArrow = '\u2190'; //'←';
		/// <summary>
		/// The four plain arrows occupy consecutive code points in left, up, right, down order, so
		/// a direction index from 0 to 3 can be added to LeftwardsArrow.
		/// </summary>
		public const char UpwardsArrow = '\u2191'; //'↑'; /2191       
		public const char RightwardsArrow = '\u2192'; //'→'; /2192       
		public const char DownwardsArrow = '\u2193'; // '↓'; /2193
		public const char LeftRightArrow = '\u2194'; //'↔'; /2194
		public const char UpDownArrow = '\u2195'; //'↕'; /2195       
		public const char UpDownArrowWithBase = '\u21a8'; // '↨'; /21A8
		
		// Blocks
		public const char UpperHalfBlock = '\u2580'; // '▀'; /2580
		/// <summary>
		/// The three shade levels from light to dark are consecutive code points, while the half
		/// and full blocks are spaced apart and cannot be reached by adding an offset.
		/// </summary>
		public const char LowerHalfBlock = '\u2584'; // '▄'; /2584
		public const char FullBlock = '\u2588'; //'█'; /2588
		public const char LeftHalfBlock = '\u258c'; //'▌'; /258C
		public const char RightHalfBlock = '\u2590'; //'▐'; /2590
		public const char LightShade = '\u2591'; //'░'; /2591
		public const char MediumShade = '\u2592'; // '▒'; /2592
		public const char DarkShade = '\u2593'; //'▓'; /2593
		
        // Squares/Rectangles
		public const char BlackSquare = '\u25a0'; //'■'; /25A0
		/// <summary>
		/// In this range the filled ("Black") forms sit one code point below the matching outline
		/// ("White") forms, for example 25A0 and 25A1.
		/// </summary>
		public const char WhiteSquare = '\u25a1'; // '□'; /25A1
		public const char BlackSmallSquare = '\u25aa'; // '▪'; /25AA
		public const char WhiteSmallSquare = '\u25ab'; // '▫'; /25AB
		public const char BlackRectangle = '\u25ac'; // '▬'; /25AC
		
        // Triangles        
		public const char BlackUpPointingTriangle = '\u25b2'; // '▲'; /25B2
		/// <summary>
		/// The up, right, down and left pointers are not evenly spaced (25B2, 25BA, 25BC, 25C4), so
		/// they cannot be stepped through by adding a fixed offset.
		/// </summary>
		public const char BlackRightPointingPointer = '\u25ba'; // '►'; /25BA
		public const char BlackDownPointingTriangle = '\u25bc'; // '▼'; /25BC
		public const char BlackLeftPointingPointer = '\u25c4'; // '◄'; /25C4
		public const char Lonzenge = '\u25ca'; // '◊'; /25CA

        // Circles
		public const char WhiteCircle = '\u25cb'; // '○'; /25CB
		public const char BlackCircle = '\u25cf'; // '●'; /25CF
		public const char InverseBullet = '\u25d8'; // '◘'; /25D8
		public const char InverseWhiteCircle = '\u25d9'; // '◙'; /25D9
		
		/// <summary>
		/// WhiteBullet is a small hollow bullet, separate from the circle constants above.
		/// </summary>
		public const char WhiteBullet = '\u25e6'; // '◦'; /25E6

		// Box Drawing 2500..257F
		// Single lines
		public const char LightHorizontal = '\u2500'; //'─';
		/// <summary>
		/// The horizontal and vertical light lines are two code points apart, with 2501 and 2503
		/// (heavy lines) left unnamed here.
		/// </summary>
		public const char LightVertical = '\u2502'; //'│';

		/// <summary>
		/// A frame of these corners plus LightHorizontal and LightVertical draws a single-line box;
		/// the corners are named by the directions their lines leave the cell.
		/// </summary>
		public const char LightDownAndRight = '\u250C'; //'┌';
		public const char LightDownAndLeft  = '\u2510'; //'┐';
		public const char LightUpAndRight = '\u2514'; //'└';
		public const char LightUpAndLeft  = '\u2518'; //'┘';
	
		/// <summary>
		/// These are the T-junctions and the cross; LightVerticalAndRight and LightVerticalAndLeft
		/// join a single-line divider to the frame's sides.
		/// </summary>
		public const char LightVerticalAndRight = '\u251C'; //'├';
		public const char LightVerticalAndLeft = '\u2524'; //'┤';
		public const char LightDownAndHorizontal = '\u252C'; //'┬' 
		public const char LightUpAndHorizontal = '\u2534'; //'┴' 
		public const char LightVerticalAndHorizontal = '\u253C'; //'┼';

		// Double _lines
		public const char DoubleHorizontal = '\u2550'; //'═';
		/// <summary>
		/// The double-line horizontal and vertical lines pair with DoubleDownAndRight and the other
		/// Double corners below to draw a double-line frame.
		/// </summary>
		public const char DoubleVertical = '\u2551'; //'║';
		
		// Mixed line-drawing characters
		public const char DownSingleAndRightDouble = '\u2552'; //'╒';
		/// <summary>
		/// From 2552 to 256C the code points run in triples for each junction shape, in the order
		/// single-and-double, double-and-single, then double on both. That is why each group of
		/// three lines below steps by one.
		/// </summary>
		public const char DownDoubleAndRightSingle = '\u2553'; //'╓';
		public const char DoubleDownAndRight = '\u2554'; //'╔';

		public const char DownSingleAndLeftDouble = '\u2555'; //'╕';
		public const char DownDoubleAndLeftSingle = '\u2556'; //'╖';
		public const char DoubleDownAndLeft = '\u2557'; //'╗';

		public const char UpSingleAndRightDouble = '\u2558'; //'╘';
		public const char UpDoubleAndRightSingle = '\u2559'; //'╙';
		public const char DoubleUpAndRight = '\u255A'; //'╚';

		public const char UpSingleAndLeftDouble = '\u255B'; //'╛';
		public const char UpDoubleAndLeftSingle = '\u255C'; //'╜';
		public const char DoubleUpAndLeft = '\u255D'; //'╝';

		public const char VerticalSingleAndRightDouble = '\u255E'; //'╞';
		public const char VerticalDoubleAndRightSingle = '\u255F'; //'╟';
		public const char DoubleVerticalAndRight = '\u2560'; //'╠';

		public const char VerticalSingleAndLeftDouble = '\u2561'; //'╡';
		public const char VerticalDoubleAndLeftSingle = '\u2562'; //'╢';
		public const char DoubleVerticalAndLeft = '\u2563'; //'╣';

		public const char DownSingleAndHorizontalDouble = '\u2564'; //'╤';
		public const char DownDoubleAndHorizontalSingle = '\u2565'; //'╥';
		public const char DoubleDownAndHorizontal = '\u2566'; //'╦';

		public const char UpSingleAndHorizontalDouble = '\u2567'; //'╧';
		public const char UpDoubleAndHorizontalSingle = '\u2568'; //'╨';
		public const char DoubleUpAndHorizontal = '\u2569'; //'╩';

		public const char VerticalSingleAndHorizontalDouble = '\u256A'; //'╪';
		public const char VerticalDoubleAndHorizontalSingle = '\u256B'; //'╫';
		public const char DoubleVerticalAndHorizontal = '\u256C'; //'╬';
		// End: Box Drawing
		
		
		public const char InvertedExclamationMark = '\u00a1'; //'¡';
		public const char BrokenSign = '\u00a6'; //'¦' 
		public const char SectionSign = '\u00a7'; //'§';
		public const char CopyrightSign = '\u00a9'; //U+00A9 ©
		public const char LeftPointingDoubleAngleQuatationMark = '\u00ab'; //'«';
		public const char NotSign = '\u00ac'; //'¬';
		/// <summary>
		/// The soft hyphen normally shows only where a line is broken at it, so text holding it can
		/// look the same as text without it.
		/// </summary>
		public const char SoftHyphen = '\u00ad'; //U+00AD
		public const char RegisteredSign = '\u00ae'; //U+00AE ®
		public const char DegreeSign = '\u00b0'; //U+00B0 °
		public const char MicroSign = '\u00b5'; //'µ';
		public const char PilcrowSign = '\u00b6'; //'¶';
		public const char MiddleDot = '\u00b7'; //'·';
		public const char RightPointingDoubleAngleQuatationMark = '\u00bb'; //'»';
		public const char InvertedQuestionMark = '\u00bf'; //'¿';
		/// <summary>
		/// These four marks are invisible but change how neighbouring characters join or which
		/// direction text runs, so string equality and length can differ between strings that look
		/// identical.
		/// </summary>
		public const char ZeroWidthNonJoiner = '\u200c'; //U+200C;
		public const char ZeroWidthJoiner = '\u200d'; //U+200D;
		public const char LeftToRightMark = '\u200e'; //U+200E;
		public const char RightToLeftMark = '\u200f'; //U+200F;
		public const char EnDash = '\u2013'; //U+2013 –
		public const char EmDash = '\u2014'; //U+2014 —
		public const char HorizontalBar = '\u2015'; //U+2015 ―/HORIZONTAL BAR
		public const char DoubleLowLine = '\u2017'; // ‗
		public const char LeftSingleQuotationMark = '\u2018'; //U+2018 ‘
		public const char RightSingleQuotationMark = '\u2019'; //U+2019 ’
		public const char SingleLow9QuotationMark = '\u201a'; //U+201A ‚
		public const char SingleHighReserved9QuotationMark = '\u201b'; //U+201B ‛
		public const char LeftDoubleQuotationMark = '\u201c'; //U+201C “
		public const char RightDoubleQuotationMark = '\u201d'; //U+201D ”
		public const char DoubleLow9QuotationMark = '\u201e'; //U+201E „
		public const char Dagger = '\u2020'; //U+2020 †
		public const char DoubleDagger = '\u2021'; //U+2021 ‡
		public const char Bullet = '\u2022'; //U+2022 •
		public const char HorizontalEllipsis = '\u2026'; //U+2026 …
		/// <summary>
		/// Each embedding or override opened with 202A to 202E is meant to be closed with
		/// PopDirectionalFormatting (202C).
		/// </summary>
		public const char LeftToRightEmbedding = '\u202a'; //U+202A
		public const char RightToLeftEmbedding = '\u202b'; //U+202B
		public const char PopDirectionalFormatting = '\u202c'; //U+202C
		public const char LeftToRightOverride = '\u202d'; //U+202D
		public const char RightToLeftOverride = '\u202e'; //U+202E
		public const char PerMileSign = '\u2030'; //U+2030 ‰
		public const char Prima = '\u2032'; //U+2032 ′
		public const char DoublePrima = '\u2033'; //U+2033 ″
		public const char SingleLeftPointingAngleQuotationMark = '\u2039'; //'‹';
		public const char SingleRightPointingAngleQuotationMark = '\u203a'; //'›';
		public const char DoubleExclamationMark = '\u203c'; //U+203C ‼
		public const char Overline = '\u203e'; //'‾';
		public const char FractionSlash = '\u2044'; //'⁄';
		/// <summary>
		/// These are invisible format characters for symmetric swapping and digit shapes; they do
		/// not change what text says, only how it is shown.
		/// </summary>
		public const char InhibitSymmetricSwapping = '\u206A'; //U+206A
		public const char ActivateSymmetricSwapping = '\u206B'; //U+206B
		public const char NationalDigitShapes = '\u206E'; //U+206E
		public const char NominalDigitShapes = '\u206F'; //U+206F
		public const char CareOf = '\u2105'; //'℅';
		public const char ScriptSmallL = '\u2113'; //U+2113 ℓ
		public const char NumeroSign = '\u2116'; //'№';
		public const char TradeMarkSign = '\u2122'; //U+2122
		public const char OhmSign = '\u2126'; //U+2126 Ω
		public const char EstimatedSymbol = '\u212e'; //'℮';
		/// <summary>
		/// These are code points from the Mathematical Operators block (2200 to 22FF). MinusSign
		/// and DivisionSlash are distinct from the ASCII '-' and '/', so parsing code that looks
		/// for ASCII characters will not match them.
		/// </summary>
		public const char PartialDifferential = '\u2202'; //'∂'
		public const char Increment = '\u2206'; //'∆'
		public const char NAryProduct = '\u220f'; //'∏' = strecthy big multi-line
		public const char NArySummation = '\u2211'; //'∑' = big multi-line
		public const char MinusSign = '\u2212'; //'−' = long minus
		public const char DivisionSlash = '\u2215'; //'∕' = like "/" but offset upwards
		public const char BulletOperator = '\u2219'; //'∙' = strecthy dot
		public const char SquareRoot = '\u221a'; //'√'
		public const char Infinity = '\u221e'; //'∞'
		public const char RightAngle = '\u221f'; //'∟'
		public const char Intersection = '\u2229'; //'∩'

		public const char Integral = '\u222b'; //'∫' 
        
        public const char AlmostEqualTo = '\u2248'; //≈
		public const char NotEqualTo = '\u2260'; // ≠ 
		public const char IdenticalTO = '\u2261'; //≡
		public const char LessThatOrEqualTo = '\u2264'; // '≤'
		public const char GreaterThanOrEqualTo = '\u2265'; // ≥ 
		/// <summary>
		/// The quarters and the half come from Latin-1 (00BC to 00BE), while the thirds and eighths
		/// come from Number Forms (2153 onward), so the fractions do not form one contiguous range.
		/// </summary>
		public const char VulgarFraction_OneQuarter = '\u00bc'; //¼
		public const char VulgarFraction_OneHalf = '\u00bd'; //½
		public const char VulgarFraction_ThreeQuarters = '\u00be'; //¾
		public const char VulgarFraction_OneThird = '\u2153'; //⅓
		public const char VulgarFraction_TwoThirds = '\u2154'; // ⅔
		public const char VulgarFraction_OneEighth = '\u215b'; //⅛
		public const char VulgarFraction_ThreeEighths = '\u215c'; //⅜
		public const char VulgarFraction_FiveEighths = '\u215d'; //⅝
		public const char VulgarFraction_SevenEigths = '\u215e'; //⅞

		/// <summary>
		/// Superscript one is at 00B9 but two and three are at 00B2 and 00B3, so superscript digits
		/// cannot be produced by adding an offset to a digit.
		/// </summary>
		public const char One = '\u00b9'; // '¹';
		public const char Two = '\u00b2'; // '²';
		public const char Three = '\u00b3'; // '³';

		/// <summary>
		/// These are miscellaneous symbols from 263A to 266B; the card suits skip the outline
		/// forms, so they are not consecutive.
		/// </summary>
		public const char WhiteSmilingFace = '\u263a'; // '☺'; 263A
		public const char BlackSmilingFace = '\u263b'; // '☻'; 263B
		public const char WhiteSunWithRays = '\u263c'; // '☼'; 263C
		public const char FemaleSign = '\u2640'; // ♀'; 2640
		public const char MaleSign = '\u2642'; // '♂'; 2642
		public const char BlackSpadeSuit = '\u2660'; // '♠'; 2660
		public const char BlackClubSuit = '\u2663'; // '♣'; 2663
		public const char BlackHeartSuit = '\u2665'; // '♥'; 2665
		public const char BlackDiamondSuit = '\u2666'; // '♦'; 2666
		public const char EighthNote = '\u266a'; // '♪'; 266A
		public const char BeamedEighthNotes = '\u266b'; // '♫'; 266B

        #endregion

        /// <summary>
        /// Every use of the type goes through LorvoZo_Core.Access() once, before any constant-free
        /// member such as Normalize runs.
        /// </summary>
        static XHUnicode()
        {
            // Only members that run code, such as Normalize, trigger this; reading a const field
            // does not.
            LorvoZo_Core.Access();
        }

        public static void Normalize(
            ref string str)
        {
            // The null check comes before str.Normalize so that a null string is handled by
            // XHArgChecking and never reaches the instance call.
            XHArgChecking.VerifyNotNull(str);

            // The parameterless String.Normalize uses FormC, which composes "e" followed by U+0301
            // into the single character U+00E9. If Normalize throws on invalid Unicode such as a
            // lone surrogate, the assignment never happens and the caller keeps the original
            // string.
            str = str.Normalize();
        }

        public static void Normalize(
            ref string str, NormalizationForm normalizationForm)
        {
            XHArgChecking.VerifyNotNull(str);

            // The caller picks the form: for example, FormD splits U+00E9 into "e" plus U+0301,
            // and the KC and KD forms also fold compatibility characters such as the fractions and
            // superscripts defined above.
            str = str.Normalize(normalizationForm);
        }
    }
}
