/*
 * Gives DateTime, decimal and double a family of Parse and TryParse overloads that do no parsing
 * themselves. They hand the source string, an optional fallback value and any provider or styles
 * on to the shared XHValueParser and XHNumParser helpers. Throwing Parse overloads return the
 * value directly, TryParse overloads report success as a bool, and the variants with an
 * XHParseValueException out parameter also return the error object. For DateTime, exact-format
 * parsing is funnelled through one private TryParseExactEx, which builds a single argument array
 * and names the "ParseExact" operation for XHValueParser.TryParseEx; ParseExactEx throws whatever
 * error that path reports. Each of the three classes has a static constructor that calls
 * LorvoZo_Core.Access() before any of that class's static members run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace LorvoZo
{
/*===========================================================================*/
[SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
public static partial class XHDateTime
{
    /// <summary>
    /// C# allows one static constructor per class, so this one covers every partial declaration of
    /// XHDateTime, including CurrentTicks and the ElapsedMilliseconds and IsPeriodEspired
    /// overloads, and no other part may declare a second one. Reading MaxTicks does not trigger it,
    /// because a const value is compiled into the caller rather than read from the type at run
    /// time.
    /// </summary>
    static XHDateTime()
    {
        // LorvoZo_Core.Access() must stay the first call here, so the core library is touched
        // before any parse or timing member of XHDateTime executes.
        LorvoZo_Core.Access();
    }

    /*-----------------------------------------------------------------------*/

    public static DateTime Parse             ( string src                                                                         ) { return XHValueParser.Parse<DateTime>  (src, new object[0]                                           ); }
    /// <summary>
    /// The Parse group passes extra arguments as an object array in a fixed order, provider first
    /// and then styles. With no provider the array is empty, Parse(s, culture) gives {culture}, and
    /// Parse(s, culture, DateTimeStyles.AssumeUniversal) gives {culture, AssumeUniversal}.
    /// Overloads with def add the fallback as a trailing argument, while those without def call the
    /// XHValueParser.Parse overload that takes none.
    /// </summary>
    public static DateTime Parse             ( string src, DateTime def                                                           ) { return XHValueParser.Parse<DateTime>  (src, new object[0]                                           , def); }
    /// <summary>
    /// A single provider is wrapped in a one-element array, so XHValueParser receives it at index
    /// 0.
    /// </summary>
    public static DateTime Parse             ( string src, IFormatProvider provider                                               ) { return XHValueParser.Parse<DateTime>  (src, new object[]{provider}                                  ); }
    public static DateTime Parse             ( string src, IFormatProvider provider, DateTime def                                 ) { return XHValueParser.Parse<DateTime>  (src, new object[]{provider}                                  , def); }
    /// <summary>
    /// Styles always follow the provider in the array; there is no overload here that passes styles
    /// without a provider.
    /// </summary>
    public static DateTime Parse             ( string src, IFormatProvider provider, DateTimeStyles styles                        ) { return XHValueParser.Parse<DateTime>  (src, new object[]{provider, styles}                          ); }
    public static DateTime Parse             ( string src, IFormatProvider provider, DateTimeStyles styles, DateTime def          ) { return XHValueParser.Parse<DateTime>  (src, new object[]{provider, styles}                          , def); }
    /// <summary>
    /// ParseInvariant is Parse with DateTimeFormatInfo.InvariantInfo fixed as the provider. The
    /// result for a given string therefore does not depend on the current thread culture. No styles
    /// are added, so the array has exactly one element.
    /// </summary>
    public static DateTime ParseInvariant    ( string src                                                                         ) { return XHValueParser.Parse<DateTime>  (src, new object[]{DateTimeFormatInfo.InvariantInfo}          ); }
    public static DateTime ParseInvariant    ( string src, DateTime def                                                           ) { return XHValueParser.Parse<DateTime>  (src, new object[]{DateTimeFormatInfo.InvariantInfo}          , def); }
    /// <summary>
    /// The ParseExact overloads without a provider pass null instead of an empty array.
    /// TryParseExactEx treats both the same way, because a null list counts as zero extra arguments
    /// and leaves its argument array at length 2.
    /// </summary>
    public static DateTime ParseExact        ( string src, string format                                                          ) { return ParseExactEx                   (src, format, null                                                      ); }
    public static DateTime ParseExact        ( string src, string format, DateTime def                                            ) { return ParseExactEx                   (src, format, null                                                      , def); }
    /// <summary>
    /// A provider becomes the single extra argument, so the argument array built later holds src,
    /// format and then the provider.
    /// </summary>
    public static DateTime ParseExact        ( string src, string format, IFormatProvider provider                                ) { return ParseExactEx                   (src, format, new object[]{provider}                                    ); }
    public static DateTime ParseExact        ( string src, string format, IFormatProvider provider, DateTime def                  ) { return ParseExactEx                   (src, format, new object[]{provider}                                    , def); }
    /// <summary>
    /// Provider and styles are passed in that order, which makes the argument array built later
    /// four elements long.
    /// </summary>
    public static DateTime ParseExact        ( string src, string format, IFormatProvider provider, DateTimeStyles styles         ) { return ParseExactEx                   (src, format, new object[]{provider, styles}                            ); }
    public static DateTime ParseExact        ( string src, string format, IFormatProvider provider, DateTimeStyles styles, DateTime def) { return ParseExactEx                   (src, format, new object[]{provider, styles}                            , def); }
    /// <summary>
    /// Exact parsing with DateTimeFormatInfo.InvariantInfo as the provider, for formats whose month
    /// and day names or separators must not follow the current culture.
    /// </summary>
    public static DateTime ParseExactInvariant(string src, string format                                                          ) { return ParseExactEx                   (src, format, new object[]{DateTimeFormatInfo.InvariantInfo}            ); }
    public static DateTime ParseExactInvariant(string src, string format, DateTime def                                            ) { return ParseExactEx                   (src, format, new object[]{DateTimeFormatInfo.InvariantInfo}            , def); }
    /// <summary>
    /// Forwards with def set to null, which marks that no fallback was supplied. A caller's
    /// DateTime default is instead lifted into a non-null DateTime? by the def overloads above it.
    /// </summary>
    private static DateTime ParseExactEx     (string src, string format, object[] additionalParams                                ) { return ParseExactEx                   (src, format, additionalParams, null                                    ); }
    /// <summary>
    /// Throwing form of exact parsing. It runs the same TryParseExactEx path as the TryParseExact
    /// overloads and, on failure, throws the XHParseValueException that path produced, so both
    /// forms describe a bad input with the same error.
    /// </summary>
    private static DateTime ParseExactEx     (string src, string format, object[] additionalParams, DateTime? def                 )
    {
        // Both locals are assigned through TryParseExactEx's out parameters; C# requires that call
        // to set both before it returns, whatever its result.
        DateTime dst; XHParseValueException e;
        if (!TryParseExactEx(src, format, additionalParams, def, out dst, out e)) throw e;
        // Reached only when TryParseExactEx returned true, so dst is whatever that path produced
        // on success.
        return dst;
    }

    /*-----------------------------------------------------------------------*/

    public static bool TryParse              ( string src, out DateTime dst                                                                                         ) { return XHValueParser.TryParse<DateTime>(src, new object[0],                             out dst            ); }
    /// <summary>
    /// These TryParse overloads build the same argument arrays as the Parse group above but call
    /// XHValueParser.TryParse, which reports failure through the bool result instead of an
    /// exception. In the def overloads the fallback sits just before the out parameter.
    /// </summary>
    public static bool TryParse              ( string src, DateTime def, out DateTime dst                                                                           ) { return XHValueParser.TryParse<DateTime>(src, new object[0],                             def, out dst       ); }
    /// <summary>
    /// Same one-element {provider} array as the matching Parse overload, so both forms parse a
    /// given string the same way.
    /// </summary>
    public static bool TryParse              ( string src, IFormatProvider provider, out DateTime dst                                                               ) { return XHValueParser.TryParse<DateTime>(src, new object[]{provider},                    out dst            ); }
    public static bool TryParse              ( string src, IFormatProvider provider, DateTime def, out DateTime dst                                                 ) { return XHValueParser.TryParse<DateTime>(src, new object[]{provider},                    def, out dst       ); }
    /// <summary>
    /// Provider and styles keep the order {provider, styles}, matching the Parse overload with the
    /// same parameters.
    /// </summary>
    public static bool TryParse              ( string src, IFormatProvider provider, DateTimeStyles styles, out DateTime dst                                        ) { return XHValueParser.TryParse<DateTime>(src, new object[]{provider, styles},            out dst            ); }
    public static bool TryParse              ( string src, IFormatProvider provider, DateTimeStyles styles, DateTime def, out DateTime dst                          ) { return XHValueParser.TryParse<DateTime>(src, new object[]{provider, styles},            def, out dst       ); }
    /// <summary>
    /// Invariant variant. The array holds only DateTimeFormatInfo.InvariantInfo, so the result for
    /// a string does not vary with culture settings.
    /// </summary>
    public static bool TryParseInvariant     ( string src, out DateTime dst                                                                                         ) { return XHValueParser.TryParse<DateTime>(src, new object[]{DateTimeFormatInfo.InvariantInfo}, out dst       ); }
    public static bool TryParseInvariant     ( string src, DateTime def, out DateTime dst                                                                           ) { return XHValueParser.TryParse<DateTime>(src, new object[]{DateTimeFormatInfo.InvariantInfo}, def, out dst  ); }
    /// <summary>
    /// Passes null for the extra arguments, which TryParseExactEx turns into the two-element list
    /// {src, format}.
    /// </summary>
    public static bool TryParseExact         ( string src, string format, out DateTime dst                                                                          ) { return TryParseExactEx                (src, format, null,                          out dst         ); }
    public static bool TryParseExact         ( string src, string format, DateTime def, out DateTime dst                                                            ) { return TryParseExactEx                (src, format, null,                          def, out dst    ); }
    /// <summary>
    /// With a provider, the list built by TryParseExactEx grows to three elements.
    /// </summary>
    public static bool TryParseExact         ( string src, string format, IFormatProvider provider, out DateTime dst                                                ) { return TryParseExactEx                (src, format, new object[]{provider},        out dst         ); }
    public static bool TryParseExact         ( string src, string format, IFormatProvider provider, DateTime def, out DateTime dst                                  ) { return TryParseExactEx                (src, format, new object[]{provider},        def, out dst    ); }
    /// <summary>
    /// With provider and styles, the list grows to four elements: src, format, provider and styles.
    /// </summary>
    public static bool TryParseExact         ( string src, string format, IFormatProvider provider, DateTimeStyles styles, out DateTime dst                         ) { return TryParseExactEx                (src, format, new object[]{provider, styles},out dst         ); }
    public static bool TryParseExact         ( string src, string format, IFormatProvider provider, DateTimeStyles styles, DateTime def, out DateTime dst           ) { return TryParseExactEx                (src, format, new object[]{provider, styles},def, out dst    ); }
    /// <summary>
    /// Exact parsing against DateTimeFormatInfo.InvariantInfo, reporting failure through the bool
    /// only.
    /// </summary>
    public static bool TryParseExactInvariant( string src, string format, out DateTime dst                                                                          ) { return TryParseExactEx                (src, format, new object[]{DateTimeFormatInfo.InvariantInfo},      out dst                 ); }
    public static bool TryParseExactInvariant( string src, string format, DateTime def, out DateTime dst                                                            ) { return TryParseExactEx                (src, format, new object[]{DateTimeFormatInfo.InvariantInfo},      def, out dst            ); }
    /// <summary>
    /// Inserts a null def, meaning no fallback value, and continues to the overload that accepts
    /// one.
    /// </summary>
    private static bool TryParseExactEx      ( string src, string format, object[] additionalParams, out DateTime dst                                              ) { return TryParseExactEx                (src, format, additionalParams,                      null, out dst           ); }
    /// <summary>
    /// Declares a local e only to satisfy the full overload's out parameter. The error it receives
    /// is discarded, because these TryParseExact forms report failure through the bool alone.
    /// </summary>
    private static bool TryParseExactEx      ( string src, string format, object[] additionalParams, DateTime? def, out DateTime dst                               ) { XHParseValueException e; return TryParseExactEx (src, format, additionalParams,                            def, out dst, out e     ); }

    /*-----------------------------------------------------------------------*/

    public static bool TryParse              ( string src, out DateTime dst, out XHParseValueException e                                                            ) { return XHValueParser.TryParse<DateTime>(src, new object[0]                             ,out dst         ,out e         ); }
    public static bool TryParse              ( string src, DateTime def, out DateTime dst, out XHParseValueException e                                             ) { return XHValueParser.TryParse<DateTime>(src, new object[0]                             , def, out dst   , out e         ); }
    /// <summary>
    /// Provider-only form. The error object comes straight from XHValueParser.TryParse without
    /// further handling here.
    /// </summary>
    public static bool TryParse              ( string src, IFormatProvider provider, out DateTime dst, out XHParseValueException e                                  ) { return XHValueParser.TryParse<DateTime>(src, new object[]{provider}                    , out dst        , out e         ); }
    public static bool TryParse              ( string src, IFormatProvider provider, DateTime def, out DateTime dst, out XHParseValueException e                    ) { return XHValueParser.TryParse<DateTime>(src, new object[]{provider}                    , def, out dst   , out e         ); }
    /// <summary>
    /// Provider and styles form. Both values are wrapped in one array in the order {provider,
    /// styles}.
    /// </summary>
    public static bool TryParse              ( string src, IFormatProvider provider, DateTimeStyles styles, out DateTime dst, out XHParseValueException e           ) { return XHValueParser.TryParse<DateTime>(src, new object[]{provider, styles}            , out dst        , out e         ); }
    public static bool TryParse              ( string src, IFormatProvider provider, DateTimeStyles styles, DateTime def, out DateTime dst, out XHParseValueException e) { return XHValueParser.TryParse<DateTime>(src, new object[]{provider, styles}            , def, out dst   , out e         ); }
    /// <summary>
    /// Invariant form that still hands back the error, for example to log why a stored timestamp
    /// did not parse.
    /// </summary>
    public static bool TryParseInvariant     ( string src, out DateTime dst, out XHParseValueException e                                                            ) { return XHValueParser.TryParse<DateTime>(src, new object[]{DateTimeFormatInfo.InvariantInfo}, out dst     ,out e         ); }
    public static bool TryParseInvariant     ( string src, DateTime def, out DateTime dst, out XHParseValueException e                                             ) { return XHValueParser.TryParse<DateTime>(src, new object[]{DateTimeFormatInfo.InvariantInfo}, def, out dst, out e         ); }
    /// <summary>
    /// Null extras again, so the exact parse gets only src and format, and the error goes back
    /// through e.
    /// </summary>
    public static bool TryParseExact         ( string src, string format, out DateTime dst, out XHParseValueException e                                            ) { return TryParseExactEx                (src, format, null                           ,out dst         ,out e         ); }
    public static bool TryParseExact         ( string src, string format, DateTime def, out DateTime dst, out XHParseValueException e                               ) { return TryParseExactEx                (src, format, null                           , def, out dst   , out e         ); }
    /// <summary>
    /// One extra argument, the provider, placed after src and format.
    /// </summary>
    public static bool TryParseExact         ( string src, string format, IFormatProvider provider, out DateTime dst, out XHParseValueException e                   ) { return TryParseExactEx                (src, format, new object[]{provider}         , out dst        , out e         ); }
    public static bool TryParseExact         ( string src, string format, IFormatProvider provider, DateTime def, out DateTime dst, out XHParseValueException e     ) { return TryParseExactEx                (src, format, new object[]{provider}         , def, out dst   , out e         ); }
    /// <summary>
    /// Two extra arguments, provider then styles, giving a four-element list.
    /// </summary>
    public static bool TryParseExact         ( string src, string format, IFormatProvider provider, DateTimeStyles styles, out DateTime dst, out XHParseValueException e) { return TryParseExactEx                (src, format, new object[]{provider, styles} , out dst        , out e         ); }
    public static bool TryParseExact         ( string src, string format, IFormatProvider provider, DateTimeStyles styles, DateTime def, out DateTime dst, out XHParseValueException e) { return TryParseExactEx                (src, format, new object[]{provider, styles} , def, out dst   , out e         ); }
    /// <summary>
    /// Exact invariant parse that returns the error object as well as the bool.
    /// </summary>
    public static bool TryParseExactInvariant( string src, string format, out DateTime dst, out XHParseValueException e                                             ) { return TryParseExactEx                (src, format, new object[]{DateTimeFormatInfo.InvariantInfo},      out dst        , out e         ); }
    public static bool TryParseExactInvariant( string src, string format, DateTime def, out DateTime dst, out XHParseValueException e                               ) { return TryParseExactEx                (src, format, new object[]{DateTimeFormatInfo.InvariantInfo},      def, out dst   , out e         ); }
    /// <summary>
    /// Supplies a null def and keeps the caller's e, so the error set by the full overload reaches
    /// the caller unchanged.
    /// </summary>
    private static bool TryParseExactEx      ( string src, string format, object[] additionalParams, out DateTime dst, out XHParseValueException e                 ) { return TryParseExactEx                (src, format, additionalParams                     , null, out dst  , out e         ); }
    /// <summary>
    /// Builds the list m with src in slot 0, format in slot 1 and the extras copied after them in
    /// their given order, starting at the index XHArray.RelativeIndex(additionalParams, 2) returns.
    /// The length is the extras count plus 2: {InvariantInfo} gives 1+2 = 3 and null gives 0+2 = 2.
    /// m goes to XHValueParser.TryParseEx with the name "ParseExact" and def, and its bool, dst and
    /// e are returned unchanged.
    /// </summary>
    private static bool TryParseExactEx      ( string src, string format, object[] additionalParams, DateTime? def, out DateTime dst, out XHParseValueException e) { var m = new object[(additionalParams == null ? 0 : additionalParams.Length)+2]; m[0] = src; m[1] = format; if (additionalParams != null) additionalParams.CopyTo(m, XHArray.RelativeIndex(additionalParams, 2)); return XHValueParser.TryParseEx(src, "ParseExact", m, def, out dst, out e); }
}
/*===========================================================================*/
public static partial class XHDecimal
{
    /// <summary>
    /// Single static constructor of XHDecimal. It also covers ToNormalString in the other partial
    /// declaration, but reading StdMaxWidth or StdMaxWidthWithoutSign does not run it, because
    /// const values are compiled into the caller.
    /// </summary>
    static XHDecimal()
    {
        // Ensures LorvoZo_Core.Access() has returned before the first decimal parse overload of
        // this class reaches XHValueParser or XHNumParser.
        LorvoZo_Core.Access();
    }

    /*-----------------------------------------------------------------------*/

    public static decimal Parse              (string src                                                                     ) { return XHValueParser.Parse<decimal>       (src                             ); }
    /// <summary>
    /// Routing rule for the decimal overloads: those taking NumberStyles go to XHNumParser, and
    /// those taking only a provider, or nothing, go to XHValueParser. Unlike XHDateTime, the
    /// arguments are passed one by one instead of in an object array. Parse(s, 0m) passes 0m as the
    /// fallback.
    /// </summary>
    public static decimal Parse              (string src, decimal def                                                        ) { return XHValueParser.Parse<decimal>       (src                             , def); }
    /// <summary>
    /// Because NumberStyles is present, the call goes to XHNumParser. For example, Parse("1,000.5",
    /// NumberStyles.Number) hands over the string and the styles without a provider.
    /// </summary>
    public static decimal Parse              (string src, NumberStyles styles                                                ) { return XHNumParser.Parse<decimal>         (src, styles                     ); }
    public static decimal Parse              (string src, NumberStyles styles, decimal def                                   ) { return XHNumParser.Parse<decimal>         (src, styles                     , def); }
    /// <summary>
    /// A provider without styles goes back to XHValueParser, the same helper the overload with no
    /// extra arguments uses.
    /// </summary>
    public static decimal Parse              (string src, IFormatProvider provider                                           ) { return XHValueParser.Parse<decimal>       (src, provider                   ); }
    public static decimal Parse              (string src, IFormatProvider provider, decimal def                              ) { return XHValueParser.Parse<decimal>       (src, provider                   , def); }
    /// <summary>
    /// Styles and provider together go to XHNumParser, styles first, in the same order as the
    /// parameters here.
    /// </summary>
    public static decimal Parse              (string src, NumberStyles styles, IFormatProvider provider                      ) { return XHNumParser.Parse<decimal>         (src, styles, provider           ); }
    public static decimal Parse              (string src, NumberStyles styles, IFormatProvider provider, decimal def         ) { return XHNumParser.Parse<decimal>         (src, styles, provider           , def); }
    /// <summary>
    /// Every decimal ParseInvariant overload calls XHNumParser.ParseInvariant, including the ones
    /// without NumberStyles. Invariant parsing therefore always takes the numeric helper's path,
    /// even when no styles are given.
    /// </summary>
    public static decimal ParseInvariant     (string src                                                                     ) { return XHNumParser.ParseInvariant<decimal>(src                             ); }
    public static decimal ParseInvariant     (string src, decimal def                                                        ) { return XHNumParser.ParseInvariant<decimal>(src                             , def); }
    /// <summary>
    /// Invariant parsing with caller-chosen styles. No provider is passed, because the invariant
    /// choice is left to XHNumParser.ParseInvariant.
    /// </summary>
    public static decimal ParseInvariant     (string src, NumberStyles styles                                                ) { return XHNumParser.ParseInvariant<decimal>(src, styles                     ); }
    public static decimal ParseInvariant     (string src, NumberStyles styles, decimal def                                   ) { return XHNumParser.ParseInvariant<decimal>(src, styles                     , def); }

    /*-----------------------------------------------------------------------*/

    public static bool TryParse              (string src, out decimal dst                                                                      ) { return XHValueParser.TryParse<decimal>       (src                         ,out dst         ); }
    /// <summary>
    /// The TryParse overloads follow the same routing as the Parse group: the presence of
    /// NumberStyles decides between XHNumParser and XHValueParser. The def value sits just before
    /// out dst.
    /// </summary>
    public static bool TryParse              (string src, decimal def, out decimal dst                                                         ) { return XHValueParser.TryParse<decimal>       (src                         , def, out dst   ); }
    /// <summary>
    /// Styles route this call to XHNumParser.TryParse.
    /// </summary>
    public static bool TryParse              (string src, NumberStyles styles, out decimal dst                                                 ) { return XHNumParser.TryParse<decimal>         (src, styles                 , out dst        ); }
    public static bool TryParse              (string src, NumberStyles styles, decimal def, out decimal dst                                    ) { return XHNumParser.TryParse<decimal>         (src, styles                 , def, out dst   ); }
    /// <summary>
    /// A provider alone routes this call to XHValueParser.TryParse.
    /// </summary>
    public static bool TryParse              (string src, IFormatProvider provider, out decimal dst                                            ) { return XHValueParser.TryParse<decimal>       (src, provider               , out dst        ); }
    public static bool TryParse              (string src, IFormatProvider provider, decimal def, out decimal dst                               ) { return XHValueParser.TryParse<decimal>       (src, provider               , def, out dst   ); }
    /// <summary>
    /// Styles plus provider route this call to XHNumParser.TryParse, styles passed first.
    /// </summary>
    public static bool TryParse              (string src, NumberStyles styles, IFormatProvider provider, out decimal dst                       ) { return XHNumParser.TryParse<decimal>         (src, styles, provider       , out dst        ); }
    public static bool TryParse              (string src, NumberStyles styles, IFormatProvider provider, decimal def, out decimal dst          ) { return XHNumParser.TryParse<decimal>         (src, styles, provider       , def, out dst   ); }
    /// <summary>
    /// Each TryParseInvariant overload uses XHNumParser.TryParseInvariant, with or without styles.
    /// </summary>
    public static bool TryParseInvariant     (string src, out decimal dst                                                                      ) { return XHNumParser.TryParseInvariant<decimal>(src                         , out dst        ); }
    public static bool TryParseInvariant     (string src, decimal def, out decimal dst                                                         ) { return XHNumParser.TryParseInvariant<decimal>(src                         , def, out dst   ); }
    public static bool TryParseInvariant     (string src, NumberStyles styles, out decimal dst                                                 ) { return XHNumParser.TryParseInvariant<decimal>(src, styles                 , out dst        ); }
    public static bool TryParseInvariant     (string src, NumberStyles styles, decimal def, out decimal dst                                    ) { return XHNumParser.TryParseInvariant<decimal>(src, styles                 , def, out dst   ); }

    /*-----------------------------------------------------------------------*/

    public static bool TryParse              (string src, out decimal dst, out XHParseValueException e                                         ) { return XHValueParser.TryParse<decimal>       (src                         , out dst        ,out e         ); }
    /// <summary>
    /// The error-returning decimal overloads keep the same routing. Only the trailing out
    /// XHParseValueException is added, and it is passed through untouched.
    /// </summary>
    public static bool TryParse              (string src, decimal def, out decimal dst, out XHParseValueException e                            ) { return XHValueParser.TryParse<decimal>       (src                         , def, out dst   , out e         ); }
    public static bool TryParse              (string src, NumberStyles styles, out decimal dst, out XHParseValueException e                    ) { return XHNumParser.TryParse<decimal>         (src, styles                 , out dst        , out e         ); }
    public static bool TryParse              (string src, NumberStyles styles, decimal def, out decimal dst, out XHParseValueException e       ) { return XHNumParser.TryParse<decimal>         (src, styles                 , def, out dst   , out e         ); }
    /// <summary>
    /// Provider-only form on XHValueParser; the error comes back from that helper as it is.
    /// </summary>
    public static bool TryParse              (string src, IFormatProvider provider, out decimal dst, out XHParseValueException e               ) { return XHValueParser.TryParse<decimal>       (src, provider               , out dst        , out e         ); }
    public static bool TryParse              (string src, IFormatProvider provider, decimal def, out decimal dst, out XHParseValueException e  ) { return XHValueParser.TryParse<decimal>       (src, provider               , def, out dst   , out e         ); }
    /// <summary>
    /// Styles and provider form on XHNumParser; the error comes back from that helper as it is.
    /// </summary>
    public static bool TryParse              (string src, NumberStyles styles, IFormatProvider provider, out decimal dst, out XHParseValueException e                                         ) { return XHNumParser.TryParse<decimal>(src, styles, provider       , out dst        , out e         ); }
    public static bool TryParse              (string src, NumberStyles styles, IFormatProvider provider, decimal def, out decimal dst, out XHParseValueException e                            ) { return XHNumParser.TryParse<decimal>(src, styles, provider       , def, out dst   , out e         ); }
    /// <summary>
    /// Invariant error-returning forms, all on XHNumParser.TryParseInvariant.
    /// </summary>
    public static bool TryParseInvariant     (string src, out decimal dst, out XHParseValueException e                                         ) { return XHNumParser.TryParseInvariant<decimal>(src                         , out dst        , out e         ); }
    public static bool TryParseInvariant     (string src, decimal def, out decimal dst, out XHParseValueException e                            ) { return XHNumParser.TryParseInvariant<decimal>(src                         , def, out dst   , out e         ); }
    public static bool TryParseInvariant     (string src, NumberStyles styles, out decimal dst, out XHParseValueException e                    ) { return XHNumParser.TryParseInvariant<decimal>(src, styles                 , out dst        , out e         ); }
    public static bool TryParseInvariant     (string src, NumberStyles styles, decimal def, out decimal dst, out XHParseValueException e       ) { return XHNumParser.TryParseInvariant<decimal>(src, styles                 , def, out dst   , out e         ); }
}
/*===========================================================================*/
public static partial class XHDouble
{
    /// <summary>
    /// Single static constructor of XHDouble. It also runs before ToNormalString or IsFiniteNumber
    /// in the other partial declaration, because those are static members of the same class.
    /// </summary>
    static XHDouble()
    {
        // Ensures LorvoZo_Core.Access() has returned before any double parse overload reaches
        // XHValueParser or XHNumParser.
        LorvoZo_Core.Access();
    }

    /*-----------------------------------------------------------------------*/

    public static double Parse              (string src                                                                     ) { return XHValueParser.Parse<double>       (src                             ); }
    /// <summary>
    /// The double overloads mirror the decimal ones line for line: NumberStyles routes to
    /// XHNumParser, and a provider alone or nothing routes to XHValueParser. Only the type argument
    /// changes, and Parse(s, double.NaN) passes NaN as the fallback.
    /// </summary>
    public static double Parse              (string src, double def                                                         ) { return XHValueParser.Parse<double>       (src                             , def); }
    /// <summary>
    /// Styles route to XHNumParser; for example, NumberStyles.Float with "1e3" hands over both
    /// values without a provider.
    /// </summary>
    public static double Parse              (string src, NumberStyles styles                                                ) { return XHNumParser.Parse<double>         (src, styles                     ); }
    public static double Parse              (string src, NumberStyles styles, double def                                    ) { return XHNumParser.Parse<double>         (src, styles                     , def); }
    /// <summary>
    /// A provider without styles goes to XHValueParser.
    /// </summary>
    public static double Parse              (string src, IFormatProvider provider                                           ) { return XHValueParser.Parse<double>       (src, provider                   ); }
    public static double Parse              (string src, IFormatProvider provider, double def                               ) { return XHValueParser.Parse<double>       (src, provider                   , def); }
    /// <summary>
    /// Styles and provider go to XHNumParser, styles first.
    /// </summary>
    public static double Parse              (string src, NumberStyles styles, IFormatProvider provider                      ) { return XHNumParser.Parse<double>         (src, styles, provider           ); }
    public static double Parse              (string src, NumberStyles styles, IFormatProvider provider, double def          ) { return XHNumParser.Parse<double>         (src, styles, provider           , def); }
    /// <summary>
    /// Each double ParseInvariant overload uses XHNumParser.ParseInvariant, so the invariant path
    /// goes through the numeric helper even without styles.
    /// </summary>
    public static double ParseInvariant     (string src                                                                     ) { return XHNumParser.ParseInvariant<double>(src                             ); }
    public static double ParseInvariant     (string src, double def                                                         ) { return XHNumParser.ParseInvariant<double>(src                             , def); }
    public static double ParseInvariant     (string src, NumberStyles styles                                                ) { return XHNumParser.ParseInvariant<double>(src, styles                     ); }
    public static double ParseInvariant     (string src, NumberStyles styles, double def                                    ) { return XHNumParser.ParseInvariant<double>(src, styles                     , def); }

    /*-----------------------------------------------------------------------*/

    public static bool TryParse              (string src, out double dst                                                        ) { return XHValueParser.TryParse<double>       (src                         ,out dst         ); }
    /// <summary>
    /// The double TryParse overloads use the same routing as the Parse group, with def placed
    /// before out dst.
    /// </summary>
    public static bool TryParse              (string src, double def, out double dst                                            ) { return XHValueParser.TryParse<double>       (src                         , def, out dst   ); }
    /// <summary>
    /// Styles route this call to XHNumParser.TryParse.
    /// </summary>
    public static bool TryParse              (string src, NumberStyles styles, out double dst                                   ) { return XHNumParser.TryParse<double>         (src, styles                 , out dst        ); }
    public static bool TryParse              (string src, NumberStyles styles, double def, out double dst                       ) { return XHNumParser.TryParse<double>         (src, styles                 , def, out dst   ); }
    /// <summary>
    /// A provider alone routes this call to XHValueParser.TryParse.
    /// </summary>
    public static bool TryParse              (string src, IFormatProvider provider, out double dst                              ) { return XHValueParser.TryParse<double>       (src, provider               , out dst        ); }
    public static bool TryParse              (string src, IFormatProvider provider, double def, out double dst                  ) { return XHValueParser.TryParse<double>       (src, provider               , def, out dst   ); }
    public static bool TryParse              (string src, NumberStyles styles, IFormatProvider provider, out double dst         ) { return XHNumParser.TryParse<double>         (src, styles, provider       , out dst        ); }
    public static bool TryParse              (string src, NumberStyles styles, IFormatProvider provider, double def, out double dst ) { return XHNumParser.TryParse<double>         (src, styles, provider       , def, out dst   ); }
    /// <summary>
    /// Invariant forms all go to XHNumParser.TryParseInvariant.
    /// </summary>
    public static bool TryParseInvariant     (string src, out double dst                                                        ) { return XHNumParser.TryParseInvariant<double>(src                         , out dst        ); }
    public static bool TryParseInvariant     (string src, double def, out double dst                                            ) { return XHNumParser.TryParseInvariant<double>(src                         , def, out dst   ); }
    public static bool TryParseInvariant     (string src, NumberStyles styles, out double dst                                   ) { return XHNumParser.TryParseInvariant<double>(src, styles                 , out dst        ); }
    public static bool TryParseInvariant     (string src, NumberStyles styles, double def, out double dst                       ) { return XHNumParser.TryParseInvariant<double>(src, styles                 , def, out dst   ); }

    /*-----------------------------------------------------------------------*/

    public static bool TryParse              (string src, out double dst, out XHParseValueException e                             ) { return XHValueParser.TryParse<double>       (src                         , out dst        ,out e         ); }
    /// <summary>
    /// The error-returning double overloads add only the out XHParseValueException, which is passed
    /// straight through from the chosen helper.
    /// </summary>
    public static bool TryParse              (string src, double def, out double dst, out XHParseValueException e                ) { return XHValueParser.TryParse<double>       (src                         , def, out dst   , out e         ); }
    public static bool TryParse              (string src, NumberStyles styles, out double dst, out XHParseValueException e        ) { return XHNumParser.TryParse<double>         (src, styles                 , out dst        , out e         ); }
    public static bool TryParse              (string src, NumberStyles styles, double def, out double dst, out XHParseValueException e) { return XHNumParser.TryParse<double>         (src, styles                 , def, out dst   , out e         ); }
    /// <summary>
    /// Provider-only form on XHValueParser, passing the error through unchanged.
    /// </summary>
    public static bool TryParse              (string src, IFormatProvider provider, out double dst, out XHParseValueException e                                        ) { return XHValueParser.TryParse<double>       (src, provider               , out dst        , out e         ); }
    public static bool TryParse              (string src, IFormatProvider provider, double def, out double dst, out XHParseValueException e                             ) { return XHValueParser.TryParse<double>       (src, provider               , def, out dst   , out e         ); }
    /// <summary>
    /// Styles and provider form on XHNumParser, passing the error through unchanged.
    /// </summary>
    public static bool TryParse              (string src, NumberStyles styles, IFormatProvider provider, out double dst, out XHParseValueException e                    ) { return XHNumParser.TryParse<double>         (src, styles, provider       , out dst        , out e         ); }
    public static bool TryParse              (string src, NumberStyles styles, IFormatProvider provider, double def, out double dst, out XHParseValueException e       ) { return XHNumParser.TryParse<double>         (src, styles, provider       , def, out dst   , out e         ); }
    /// <summary>
    /// Invariant error-returning forms, all on XHNumParser.TryParseInvariant.
    /// </summary>
    public static bool TryParseInvariant     (string src, out double dst, out XHParseValueException e                                                                    ) { return XHNumParser.TryParseInvariant<double>(src                         , out dst        , out e         ); }
    public static bool TryParseInvariant     (string src, double def, out double dst, out XHParseValueException e                                                       ) { return XHNumParser.TryParseInvariant<double>(src                         , def, out dst   , out e         ); }
    public static bool TryParseInvariant     (string src, NumberStyles styles, out double dst, out XHParseValueException e                                              ) { return XHNumParser.TryParseInvariant<double>(src, styles                 , out dst        , out e         ); }
    public static bool TryParseInvariant     (string src, NumberStyles styles, double def, out double dst, out XHParseValueException e                                 ) { return XHNumParser.TryParseInvariant<double>(src, styles                 , def, out dst   , out e         ); }
}
/*===========================================================================*/
}
