/*
 * Checks that local.T picks its Russian text for Russian UI cultures, neutral or specific, and
 * English for every other culture, including the invariant one.
 */
using System.Globalization;
using bratalio;
using Xunit;

namespace bratalio.Tests;

/// <summary>local.T: Russian for a neutral "ru" UI culture, English otherwise.</summary>
public class LocalTests
{
    [Theory]
    [InlineData("ru-RU", "Привет")]
    [InlineData("ru", "Привет")]
    [InlineData("en-GB", "Hello")]
    [InlineData("de-DE", "Hello")]
    [InlineData("", "Hello")]
    public void T_picks_text_by_ui_culture(string cultureName, string expected)
    {
        // Saved so the finally block can restore the UI culture for later tests.
        var saved = CultureInfo.CurrentUICulture;
        try
        {
            CultureInfo.CurrentUICulture = new CultureInfo(cultureName);
            Assert.Equal(expected, local.T("Hello", "Привет"));
        }
        finally { CultureInfo.CurrentUICulture = saved; }
    }
}
