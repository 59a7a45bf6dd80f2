using System;
using System.Linq;
using CommonHelpers;

namespace ConsoleCalculator
{
    public static class ConsoleCalculator_Info
    {
        public const string Title = AssemblyDescription + " (CommonHelpers Library)";
        public const string SimpleTitle = AssemblyDescription;

        public const string AssemblyName = nameof(ConsoleCalculator);

        public const string ModuleName = AssemblyName + ".dll";

        public const string ProductTitle = "Console Calculator";

        public static readonly Version Version = new(VersionString);

        public const string VersionString = "2021.01.18.0";

        public const bool DebugConfigurationFlag =
#if DEBUG
            true;
#else
            false;
#endif

        public const bool ReleaseConfigurationFlag = !DebugConfigurationFlag;

        public static bool IsDebugConfiguration => DebugConfigurationFlag;

        public static bool IsReleaseConfiguration => ReleaseConfigurationFlag;

        public const string TargetFramework = "net5.0-windows";

        public const string CompanyName = "Sergei Y.Callania";

        public const string ProductName = "ConsoleCalculator App";

        public const string AssemblyDescription = "Simple Console Calculator";

        public const string CopyrightString = "© Sergei Y.Callania, 2009";

        public const string Authors = "Sergei Y.Callania";

        public const string ConfigurationName =
#if DEBUG
            "Debug";
#else
            "Release";
#endif

        public const string AssemblyProduct = AssemblyName + " (" + ConfigurationName + "; " + TargetFramework + ")";
    }

    internal static partial class Program
    {
        public static void Run()
        {
            WriteLine(ConsoleCalculator_Info.ProductTitle + " (" + ConsoleCalculator_Info.CopyrightString + ")", 0);
            WriteLine(@"Введите command (/?) для вывода справки.", 1);
            var operationName = ReadLine(" ");
            if (0 == operationName.IndexOf('/'))
            {
                if (operationName == "/")
                {
                    OperationSelection();
                    return;
                }

                var arguments = ReadLine();
                if (operationName is TextHelper.ShortHelpArgumentMarker or TextHelper.HelpArgumentMarker)
                {
                    WriteLine(AssemblyDescriptionString());
                    WriteLine(AssemblyCopyrightString());
                    WriteLine(AssemblyVersionString());
                    Highlight("'" + ConsoleCalculator_Info.AssemblyName + @"' accept options:");
                    WriteLine('\t' + TextHelper.ShortHelpArgumentMarker + TextHelper.HelpArgumentMarker + ": Display this help text", 1);
                    WriteLine('\t' + TextHelper.PowerArgumentMarker + TextHelper.ShortArgumentMarker + '\x200b' + " int or float: Raise the operand by round in given number", 1);
                    WriteLine('\t' + TextHelper.MultiplyArgumentMarker + TextHelper.ShortArgumentMarker + '\x200b' + TextHelper.DoubleArgumentMarker + " int or float: Multiple by given number", 1);
                    WriteLine('\t' + TextHelper.SubtractArgumentMarker + TextHelper.ShortArgumentMarker + '\x200b' + TextHelper.SubstructArgumentMarker + " int or float: Substract from current value the given number", 1);
                    WriteLine('\t' + TextHelper.AddArgumentMarker + TextHelper.ShortArgumentMarker + '\x200b' + " int or float: Add to the current value the given number", 1);
                    WriteLine('\t' + TextHelper.OpenArgumentLessFormat
                              + OperationArgumentMarkers.Negate
                              + OptionsInfo.ArgumentNameDelimiter + ' ' + TextHelper.CloseArgumentLessFormat
                              + " int or float: Reverce current operand sign", 1);
                    WriteLine('\t' + TextHelper.DivideArgumentMarker + TextHelper.ShortArgumentMarker + '\x200b' + TextHelper.DividArgumentMarker + " int, float, decimal or string: Divide current value by given value by round and remainder", 1);
                    Example("/? /");
                    WriteLine('\t' + @"Prompt a list of the operations available", 1);
                    Example("/a 1");
                    WriteLine('\t' + @"Prompt add dialog with default value of 1", 1);
                    Example("/a 4e3");
                    WriteLine('\t' + @"Prompt add dialog with default value of 400", 1);
                    Example("/a 0xde4f");
                    WriteLine('\t' + @"Prompt add dialog with default value of 57.07421875", 1);
                    Example("/s 12");
                    WriteLine('\t' + @"Prompt subtract dialog with default value of 12", 1);
                    Example("/m 2E-3");
                    WriteLine('\t' + @"Prompt multiply dialog with default value of 0.002", 1);
                    Example("/p 9");
                    WriteLine('\t' + @"Prompt power dialog with default value of 9", 1);
                    Example("/d 4f.D59");
                    WriteLine('\t' + @"Prompt divide dialog with default value of 79+1D11/2500 (79.468)", 1);
                    Example("/n 6.98");
                    WriteLine('\t' + @"Prompt negate dialog with default value of -6.98", 1);
                    Example('\x0060' + ConsoleCalculator_Info.AssemblyName + " /n -100.15" + '\x0027');
                    WriteLine('\t' + @"Negate the operation with default value -100.15 without display the propt dialog", 1);
                    Example('\x0060' + ConsoleCalculator_Info.AssemblyName + " /p 2 .0005 /n -3 _-.4357 /n -2 _-.5 /n -1 _.6 /n 1 _-.3 /n 2 _.8 /p 3 _.7 /p 4 _.2 sin(.7735) cos(.6328) /^ 2898905651/1000000000'");
                    WriteLine('\t' + @"Use multiple operation in the single commmand line with existing value .0005", 1);
                    Example("/m 2_.9");
                    Example('\x0060' + ConsoleCalculator_Info.AssemblyName + " /m " + '\x0022' + "(2 .9)" + '\x0022' + '\x0027');
                    WriteLine('\t' + @"""Parenthesize"" the current value followed by operation to be applied with existing value .9", 1);
                    Example("/a 0.857/-.5");
                    Example("/a " + '\x0022' + "(.857/-.5)" + '\x0022');
                    WriteLine('\t' + @"""Parenthesize"" the operations by using default values 0.857 and -0.5", 1);
                    return;
                }

                if (operationName == @"/q")
                    return;

                operationSelectionPromptMessage = string.Intern(@"Undefined command « " + operationName + arguments + " »");
            }
            else
                operationSelectionPromptMessage = string.Intern(@"Input command must start with a "
                                           + ArgumentMarkers.ArgumentLessNameMarker
                                           + " « " + operationName + " »");

            WriteLine(operationSelectionPromptMessage);
        }

        private static void OperationSelection()
        {
            while (true)
            {
                WriteLine(@"Select operation []:", 1 + (null == operationSelectionPromptMessage ? 0 : 1));
                if (!string.IsNullOrEmpty(operationSelectionPromptMessage))
                    WriteLine(operationSelectionPromptMessage
                              + ' ' + @"Enters exactly one character option in brackets or " + TextHelper.ShortHelpArgumentMarker + @" for available commands info."
                              + " Enter same (operation) " + TextHelper.ShortHelpArgumentMarker + TextHelper.ShortHelpArgumentMarker + @" for full description."
                              , 1);
                WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + OperationArgumentMarkers.Add + ArgumentMarkers.DoubleNameMarker + ": Addition", 1);
                WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + OperationArgumentMarkers.Subtract + ArgumentMarkers.DoubleNameMarker + "(nalyse): Substract", 1);
                WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + OperationArgumentMarkers.Multiply + ArgumentMarkers.DoubleNameMarker + "(ouble or not single Divide): Multiple", 1);
                WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + OperationArgumentMarkers.Divide + ArgumentMarkers.DoubleNameMarker + "(ivide): Round Divide", 1);
                WriteLine(@"Inverse operation:", 1);
                WriteLine('\t' + OperationArgumentMarkers.Negate + ": Negate (Reverce Sign)", 1);
                WriteLine('\t' + OperationArgumentMarkers.Power + ": Pow (Rise to power)", 1);

                WriteLine(TextHelper.ShortHelpArgumentMarker + ": Display help", 1);
                var option = ConsoleReader.ReadUpper();
                switch (option[0])
                {
                    case OperationArgumentMarkers.ShortHelpArgumentMarkerKey:
                        if (ConsoleReader.LineLengthExisting == OperationArgumentMarkers.ArgumentMarkerLength
                            || TextHelper.ShortHelpArgumentMarker == ConsoleReader.ReadLine())
                        {
                            WriteLine(ConsoleCalculator_Info.ProductTitle + ' ' + AssemblyDescriptionString());
                            WriteLine(AssemblyProductString());
                            WriteLine(AssemblyCopyrightString());
                            WriteLine(AssemblyVersionString());
                            WriteLine(@"Operations:", 1);
                            WriteLine("\t" + OperationArgumentMarkers.Add + ": Add value on right to value on left (" + ConsoleReader.ValueNameLeft + '+' + ConsoleReader.ValueNameRight + ')', 1);
                            WriteLine("\t" + OperationArgumentMarkers.Divide + ": Divide value on left on value on right by integer round and remainder (" + ConsoleReader.ValueNameLeft + '/' + ConsoleReader.ValueNameRight + ')', 1);
                            WriteLine("\t" + OperationArgumentMarkers.Multiply + ": Multiply value on left by value on right (" + ConsoleReader.ValueNameLeft + '*' + ConsoleReader.ValueNameRight + ')', 1);
                            WriteLine();
                            Digression("In console input does not recognized cursor keys Left/Rigth (like 4/6 at num pad). Only 1 or 0 as dot for sure (exclude both by '(' and ')').");
                            Display(@"AS YOU SEE on this demo, accept figures with exponente mark with short word, like 1.5e-6; common symbol capital or not. Memory register hex digits, like 0xdE10.57BE unlimited it's form.");
                            Warning(@"On entering operation Addition - left side total might be greater as underlying double can be, to accepting entering imaginary part of number or else not real float number. So, used own parser implied by IFormattable. That's as the same as the first unknown error (please apologize) is because of substracting from total performed in original system's package -- it does not recognize E format and illegal characters.");
                            WriteLine(string.Empty);
                            WriteLine(@"Operation:", 2);
                            WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + AssemblyNameString()+ ArgumentMarkers.NameMarker, 1);
                            WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + OperationArgumentMarkers.Add + ArgumentMarkers.DoubleNameMarker, 1);
                            WriteLine(@"Show this help:");
                            WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + TextHelper.ShortHelpArgumentMarker + '\x200b' + ArgumentMarkers.NameMarker, 1);
                            WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + TextHelper.ShortHelpArgumentMarker + '\x200b' + TextHelper.ShortHelpArgumentMarker, 1);
                            WriteLine(@"Operand:", 1);
                            WriteLine('\t' + ArgumentMarkers.ArgumentLessNameMarker + OperationArgumentMarkers.Add + '\x200b' + TextHelper.ShortHelpArgumentMarker, 1);

                        }

                        continue;
                    case OperationArgumentMarkers.Add:
                        ConsoleReader.AddFloats();
                        break;
                    case OperationArgumentMarkers.Divide:
                        ConsoleReader.DivideIntsWithRemainder();
                        break;
                    case OperationArgumentMarkers.Multiply:
                        ConsoleReader.MultiplyFloats();
                        break;
                    default:
                        break;
                }

                return;
            }
        }
    }

    internal static class AppExitFailureExceptionMarkers
    {
        public static readonly object UnexpectedArguments = new();
    }

    internal enum CalculationOperation
    {
        Negate,
        Add,
        Subtract,
        Multiply,
        Divide,
        Power
    }

    internal static class Sounds
    {
        public static readonly HSound Startup = SoundProvider.Registry(new(),
                                         @"Resources\Sounds\system\Startup.wav");
        public static readonly HSound Exit = SoundProvider.Registry(new(),
                                         @"Resources\Sounds\system\Exit.wav");
        public static readonly HSound Back = SoundProvider.Registry(new(),
                                         @"Resources\Sounds\system\Back.wav");
    }
}
