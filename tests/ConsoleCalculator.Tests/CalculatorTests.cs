using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ConsoleCalculator.Tests;

/// <summary>
/// One test per job of the calculator, typed at the program in a terminal. Ctrl+Minus (negate) and
/// Ctrl+* (power) can't be typed on a Linux terminal: .NET reads Ctrl+Minus as Ctrl+D7 and Ctrl+* as a
/// plain '*', so those two operations are out of reach here.
/// </summary>
public class CalculatorTests
{
    static readonly string Folder = AppContext.BaseDirectory;

    static Terminal Start(params string[] args) => new Terminal(Folder, args);

    /// <summary>Resets the calculation (from the operation prompt) and exits.</summary>
    static void Exit(Terminal t) =>
        Leave(t.Press("Escape").Expect("Confirm calculation termination:").Press("Enter"));

    static void Leave(Terminal t) =>
        t.Expect("Confirm proceeding another calculation:").Press("M-x").Expect("Exiting the program");

    static Terminal Operand(Terminal t, string prompt, string number) => t.Expect(prompt).Type(number).Press("Enter");

    [Fact]
    public void Operations_OnDecimals_GiveNumberedResults()
    {
        using var t = Start();
        Operand(t, "Input primary operand", "12.5");
        t.Expect("Press operation key").Type("+");
        Operand(t, "Input operand", "7.25").Expect("Result #1").Expect("19.75");
        t.Expect("Press operation key").Type("*");
        Operand(t, "Input operand", "2").Expect("Result #2").Expect("39.5");
        t.Expect("Press operation key").Type("-");
        Operand(t, "Input operand", "0.5").Expect("Result #3").Expect("39");
        t.Expect("Press operation key").Type("/");
        Operand(t, "Input operand", "4").Expect("Result #4").Expect("9.75");
        Exit(t);
        Assert.Equal(0, t.ExitCode());
    }

    [Fact]
    public void Repeat_StepBack_AndReset()
    {
        using var t = Start();
        Operand(t, "Input primary operand", "10");
        t.Expect("Press operation key").Type("+");
        Operand(t, "Input operand", "5").Expect("Result #1").Expect("15");
        t.Expect("Press operation key").Press("Enter").Expect("+ (plus)").Expect("Result #2").Expect("20");
        t.Expect("Press operation key").Press("BSpace").Expect("<< One operation back >>").Expect("Result #1").Expect("15");
        // After a step back there is no operation to repeat: Enter is refused.
        t.Expect("Press operation key").Press("Enter").Press("Escape").Expect("Confirm calculation termination:");
        Assert.DoesNotContain("Result #2", t.Text[t.Text.LastIndexOf("<< One operation back >>")..]);
        // The dialog's cancel key goes back to the calculation; its Enter resets it.
        t.Press("Escape").Expect("Press operation key").Press("Escape").Expect("Confirm calculation termination:")
         .Press("Enter").Expect("Calculation has been reset.");
        t.Expect("Confirm proceeding another calculation:").Press("M-x");
        Assert.Equal(0, t.ExitCode());
    }

    [Fact]
    public void NewCalculation_ThenExit()
    {
        using var t = Start();
        t.Expect("Input primary operand").Press("Escape").Expect("Calculation has been reset.")
         .Expect("Confirm proceeding another calculation:").Press("Enter");
        t.Expect("Input primary operand").Press("Escape").Expect("Confirm proceeding another calculation:").Press("M-x");
        t.Expect("Bye!").Expect("Exiting the program");
        Assert.Equal(0, t.ExitCode());
        Assert.Equal(2, Regex.Matches(t.Text, "Input primary operand").Count);
    }

    [Fact]
    public void InputChecks_RefuseLettersBadNumbersAndDivisionByZero()
    {
        using var t = Start();
        // A letter can be typed but the entry is not accepted until it is gone.
        t.Expect("Input primary operand").Type("8x").Press("Enter", "BSpace", "Enter");
        t.Expect("Press operation key").Type("/");
        // A refused entry comes back for editing.
        Operand(t, "Input operand", "1.2.3").Expect("<< Redefine the operand: >>").Expect("Input operand");
        t.Press("BSpace", "BSpace", "BSpace", "BSpace", "BSpace").Type("0").Press("Enter")
         .Expect("Can't perform the operation").Expect("<< Redefine the operand: >>").Expect("Input operand");
        t.Press("BSpace").Type("4").Press("Enter").Expect("Result #1").Expect("2");
        Exit(t);
        Assert.Equal(0, t.ExitCode());
        Assert.DoesNotContain("Result #1", t.Text[..t.Text.IndexOf("Can't perform the operation")]);
    }

    [Fact]
    public void AnyArgument_IsRefused()
    {
        using var t = Start("extra");
        t.Expect("No command line arguments were expected.").Expect("to exit").Press("Enter").Expect("Exiting the program");
        Assert.Equal(0, t.ExitCode());
        Assert.DoesNotContain("Input primary operand", t.Text);
    }

    [Theory]
    [InlineData("0", true)]
    [InlineData("1", false)]
    public void MuteSetting_SilencesBeeps(string mute, bool beeps)
    {
        string folder = Directory.CreateTempSubdirectory("cc-mute-").FullName;
        try
        {
            foreach (string file in Directory.GetFiles(Folder))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(folder, "ConsoleCalculator.dll.config"),
                $"<configuration><appSettings><add key=\"Mute\" value=\"{mute}\" /></appSettings></configuration>");
            using var t = new Terminal(folder);
            t.Expect("Input primary operand");
            // Bells outside the window-title sequences (which end with a bell too).
            string output = Regex.Replace(t.Raw, @"\x1b\][^\x07\x1b]*(\x07|\x1b\\)", "");
            Assert.Equal(beeps, output.Contains('\a'));
            Leave(t.Press("Escape"));
        }
        finally { Directory.Delete(folder, true); }
    }
}
