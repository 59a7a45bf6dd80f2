/*
 * Runs an interactive decimal calculator on the console. Run prints the banner and key legend,
 * then repeats PerformCalculation until the user chooses to exit in a dialog. PerformCalculation
 * reads a primary operand, then loops: it reads an operation key and, when the operation needs
 * one, a second operand, and applies the operation to the running value. Every result is kept in a
 * list so that Backspace can step back through them. AcceptOperationKey maps main and alternative
 * keys onto one operation index, and InputOperand repeats until the text parses as a decimal or
 * the input is abandoned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using CommonHelpers;

namespace ConsoleCalculator {

internal static class Program {

	//
	// CONSTANTS
	//

	private static readonly string[] _OperationCaptions_ = new string[] {
		"- (invert sign)",
		"+ (plus)",
		"- (minus)",
		"* (multiply by)",
		"/ (divide by)",
		"Power (raise to)",
		"<< Repeat last operation >>",
		"<< One operation back >>"
		};

	/// <summary>
	/// Indices 0 to 5 follow the order of CalculationOperation, 6 is repeat and 7 is step back, and
	/// the captions and modifier arrays use the same indices. Negate and Subtract share the
	/// Subtract key, and Multiply and Power share the Multiply key; in each pair the two are told
	/// apart only by the Control modifier at the same index.
	/// </summary>
	private static readonly ConsoleKey[] _MainOperationKeyArray_ = new ConsoleKey [] {
		ConsoleKey.Subtract,    // negate/sub
		ConsoleKey.Add,         // add
		ConsoleKey.Subtract,    // sub
		ConsoleKey.Multiply,    // mul
		ConsoleKey.Divide,      // div
		ConsoleKey.Multiply,    // pow
		ConsoleKey.Enter,       // repeat last operation
		ConsoleKey.Backspace    // one operation back
		};

	/// <summary>
	/// Same order as the main array, so the alternative key at index i means the same operation as
	/// main key i.
	/// </summary>
	private static readonly ConsoleKey[] _AltOperationKeyArray_ = new ConsoleKey [] {
		ConsoleKey.OemMinus,    // negate/sub
		ConsoleKey.OemPlus,     // add
		ConsoleKey.OemMinus,    // sub
		ConsoleKey.D8,          // mul
		ConsoleKey.Oem2,        // div
		ConsoleKey.D8,          // pow
		ConsoleKey.Enter,       // repeat last operation
		ConsoleKey.Backspace    // one operation back
		};

	/// <summary>
	/// Holds 16 keys: the main keys at 0–7 and the alternatives at 8–15. AcceptOperationKey folds
	/// them back with modulo 8.
	/// </summary>
	private static readonly ConsoleKey[] _OperationKeyArray_ = HArray.Concatenate(_MainOperationKeyArray_, _AltOperationKeyArray_);

	private static readonly ConsoleModifiers[] _MainOperationModifierArray_ = new ConsoleModifiers [] {
		ConsoleModifiers.Control,   // negate
		ConsoleModifiers.None,      // add
		ConsoleModifiers.None,      // sub
		ConsoleModifiers.None,      // mul
		ConsoleModifiers.None,      // div
		ConsoleModifiers.Control,   // pow
		ConsoleModifiers.None,      // repeat last operation
		ConsoleModifiers.None       // one operation back
		};

	/// <summary>
	/// The main modifiers are reused for the alternative half, so each alternative key needs the
	/// same modifier as its main key, e.g. Control with OemMinus to negate.
	/// </summary>
	private static readonly ConsoleModifiers[] _OperationModifierArray_ = HArray.Concatenate(_MainOperationModifierArray_, _MainOperationModifierArray_);

	/// <summary>
	/// Caption width shared by the prompts and result lines so that their arrows line up. It is
	/// computed from the three prompt texts below, which are constants and so already set when this
	/// initializer runs.
	/// </summary>
	private static readonly int _MaxInputCaptionLength_ = HString.MaxLength(_InputPrimaryOperand_Message_, _InputOperand_Message_, _PressOperationKey_Message_);


	private const string _InputPrimaryOperand_Message_ = "Input primary operand",
						 _InputOperand_Message_ = "Input operand",
						 _PressOperationKey_Message_ = "Press operation key";


	//
	// IMPLEMENTATION
	//

	private static HConsole CON => HConsole.StdConIO;


	public static void Run() {
		PrintLogoInformation();

		// Any argument aborts before the calculator starts. The marker object lets Startup print
		// just the message instead of reporting a failure.
		if(HProgram.HasEntryPointArguments)
			throw new HAppFailureException("No command line arguments were expected.", AppExitFailureExceptionMarkers.UnexpectedArguments);

		PrintHotKeysInfo();

		HSound.Play(Sounds.Startup);

		for(;;) {
			CON.PrintDoubleSplitter(true, true);

			PerformCalculation();

			CON.PrintDoubleSplitter(true, true);
			CON.PrintFeaturedInscription("Calculation has been reset.");

			// Index 1 is Alt+X, which exits. Enter clears the screen and starts over with the
			// banner and legend.
			if(CON.PerformDialog(true,
									"Confirm proceeding another calculation:",
									new string [] { "New calculation", "Exit from the application" },
									new ConsoleKey [] { ConsoleKey.Enter, ConsoleKey.X },
									new ConsoleModifiers [] { ConsoleModifiers.None, ConsoleModifiers.Alt }) == 1)
				break;

			Console.Clear();

			PrintLogoInformation();
			PrintHotKeysInfo();
		}

		SayGoodbye();
	}


	private static void PrintLogoInformation() {
		Console.Clear();
		CON.PrintTitleHeader(false, true, "{0} {1} coded by {2}:", ConsoleCalculator_Info.Title, CON.LongDash, ConsoleCalculator_Info.Authors);
	}
	private static void PrintHotKeysInfo() {
		CON.PrintDialogKeysLegend("Keys for operand input:", new string[] { "Accept input", "Clear input field" }, new ConsoleKey [] { ConsoleKey.Enter, ConsoleKey.Backspace }, new ConsoleModifiers [] { ConsoleModifiers.None, ConsoleModifiers.Control });
		CON.PrintDialogKeysLegend(true, "Operation keys (on numeric keyboard, or their alternatives):", _OperationCaptions_, _MainOperationKeyArray_, _MainOperationModifierArray_);
		CON.PrintDialogKeysLegend(true, "Everywhere in calculation routine:", new string[] { "Abandon (cancel currently active procedure)" }, new ConsoleKey [] { ConsoleKey.Escape });
	}


	private static void SayGoodbye() {
		CON.Print();
		CON.OutputExclamation("Bye! ");
		CON.PrintFaint("Good luck!");
		CON.PrintTitleFooter(true, "{0} {1} {2}", "Simple Console Calculator", CON.LongDash, "OUT");
		HSound.SyncPlay(Sounds.Exit);
	}


	private static void PrintRedefineLastOperation() => CON.PrintFaint(true, "<< Redefine the operation: >>");
	private static void ReportErrorRedefineOperand(string message) {
		CON.ReportError(message);
		CON.PrintFaint("<< Redefine the operand: >>");
	}
	private static void ReportErrorRedefineOperand(Exception e) => ReportErrorRedefineOperand(HException.GetErrorMessage(e));
	private static void ReportErrorRedefineOperation(string message) {
		CON.ReportError(message);
		PrintRedefineLastOperation();
	}
	private static void ReportErrorRedefineOperation(Exception e) => ReportErrorRedefineOperation(HException.GetErrorMessage(e));


	/// <summary>
	/// operationKeyIndex holds the last applied operation, or -1 when there is none to repeat.
	/// operand2 keeps the last second operand for repeats. resultList[0] is the primary operand and
	/// each later item is a result, so Result #n is resultList[n]. resultRetrieved is set after a
	/// step back.
	/// </summary>
	private static void PerformCalculation() {
		int operationKeyIndex = -1;
		decimal operand1,
				operand2 = 0M;
		string operandString = null;
		bool resultRetrieved = false;

		List<decimal> resultList = new();

		// Abandoning the primary operand ends this calculation at once, and Run then asks whether
		// to continue.
		if(!InputOperand(_InputPrimaryOperand_Message_, ConsoleColor.Green, ref operandString, out operand1))
			return;

		resultList.Add(operand1);

		CON.PrintSplitter(true, true);

		while(true) {
			// Cleared so that each new operand input starts empty rather than with the previous
			// operand text.
			operandString = null;

			CON.OutputArrowAlignedInputPrompt(_PressOperationKey_Message_, _MaxInputCaptionLength_, CON.ArrowedCaptionDashChar);
			
			int pressedKeyIndex;
			bool repeatRequested = false,
				 stepBackRequested = false;

			for(;;) {
				pressedKeyIndex = AcceptOperationKey();

				// Escape opens a dialog that offers a reset. Choosing the reset returns; otherwise
				// the outer loop prompts for an operation again.
				if(pressedKeyIndex < 0) {
					CON.Print();

					if(CON.PerformDialog(true,
											"Confirm calculation termination:",
											new string [] { "Reset calculation" },
											new ConsoleKey [] { ConsoleKey.Enter },
											"Continue calculation") == 0)
						return;

					CON.Print();
					break;
				}

				// The enum has six members, so index 6 is repeat and 7 is step back.
				int alterActionIndex = Enum.GetValues(typeof(CalculationOperation)).Length;

				repeatRequested = (pressedKeyIndex == alterActionIndex);
				stepBackRequested = (pressedKeyIndex == (alterActionIndex+1));

				// Repeat is refused while no operation is remembered, and step back while only the
				// primary operand remains. A refused key beeps and waits for another key.
				if((!repeatRequested || operationKeyIndex >= 0) &&
					!(stepBackRequested && (resultList.Count <= 1)))
					break;

				HSound.PlayDisabled();
			}

			if(pressedKeyIndex < 0)
				continue;

			if(stepBackRequested)
				CON.PrintExpressive(_OperationCaptions_[pressedKeyIndex]);
			else {
				if(!repeatRequested) operationKeyIndex = pressedKeyIndex;
				CON.PrintExpressive(_OperationCaptions_[operationKeyIndex]);

				// Negate works on the running value alone.
				bool acceptSecondOperand = (operationKeyIndex != (int)CalculationOperation.Negate);
				bool operationCancelled = false;

				// A repeat reuses the previous operand2, which is shown in place of an input
				// field.
				if(acceptSecondOperand && repeatRequested) {
					CON.OutputArrowAlignedInputPrompt(_InputOperand_Message_, _MaxInputCaptionLength_, '-');
					CON.Print(operand2.ToString("G", NumberFormatInfo.InvariantInfo));
				}

				for(;;) {
					// Abandoning the operand drops the operation and clears operationKeyIndex, so
					// Repeat stays refused until a new operation completes.
					if(acceptSecondOperand && !repeatRequested && !InputOperand(_InputOperand_Message_, ref operandString, out operand2)) {
						PrintRedefineLastOperation();
						operationKeyIndex = -1;
						operationCancelled = true;
						break;
					}

					try {
						switch((CalculationOperation)operationKeyIndex) {
							case CalculationOperation.Negate:	operand1 = -operand1;					break;
							case CalculationOperation.Add:		operand1 = operand1 + operand2;			break;
							case CalculationOperation.Subtract:	operand1 = operand1 - operand2;			break;
							case CalculationOperation.Multiply:	operand1 = operand1 * operand2;			break;
							case CalculationOperation.Divide:	operand1 = operand1 / operand2;			break;
							// Computed in double, so large or fractional results lose decimal
							// precision. A NaN or infinite result, e.g. (-8) to the power 0.5,
							// throws OverflowException on the cast back and lands in the catch
							// below.
							case CalculationOperation.Power:	operand1 = (decimal)Math.Pow((double)operand1, (double)operand2);	break;

							default: throw HAssertionFailure.DEAD_BRANCH();
						}

						break;
					}
					catch(ArithmeticException e) {
						string message = string.Format("Can't perform the operation: {0}", e.Message);

						if(acceptSecondOperand && !repeatRequested) {
							ReportErrorRedefineOperand(message);
							continue;
						}

						ReportErrorRedefineOperation(message);
						operationKeyIndex = -1;
						operationCancelled = true;
						break;
					}
				}

				if(operationCancelled)
					continue;
			}

			// A step back drops the latest result and continues from the one before it: e.g. [2,
			// 5, 10] becomes [2, 5], operand1 becomes 5, and it is shown as Result #1. The
			// splitter is printed only when the previous step completed an operation.
			if(stepBackRequested) {
				resultList.RemoveAt(resultList.Count-1);
				operand1 = resultList[resultList.Count-1];

				if(operationKeyIndex != -1) CON.PrintShallowSplitter(true, true);

				operationKeyIndex = -1;
				resultRetrieved = true;

				HSound.Play(Sounds.Back);
			}
			else {
				// The first new result after a step back is set apart by a splitter.
				if(resultRetrieved) CON.PrintShallowSplitter(true, true);

				resultList.Add(operand1);
				resultRetrieved = false;

				HSound.PlaySuccess();
			}

			// The primary operand counts as Result #0, so after 2 + 3 the list is [2, 5] and this
			// line shows Result #1.
			CON.OutputArrowAlignedCaption(
					string.Format("Result #{0}", resultList.Count - 1),
					CON.SuccessColor,
					_MaxInputCaptionLength_,
					'-',
					null,
					ConsoleColor.DarkGray);
			CON.PrintExclamation(operand1);

			// Back at the primary operand, a full splitter marks the restart point.
			if(stepBackRequested && resultList.Count == 1) CON.PrintSplitter(true);
			CON.Print();
		}
	}


	//
	// UTILITIES
	//

	private static bool InputOperand(string caption, [HOptional] ref string operandString, out decimal operand) => InputOperand(caption, CON.InputCaptionColor, ref operandString, out operand);

	/// <summary>
	/// Repeats until the confirmed text parses as an invariant-culture decimal, and returns false
	/// with operand 0 when the input is abandoned. operandString is not cleared between passes, so
	/// text that failed to parse is passed back to the editor on the next pass.
	/// </summary>
	private static bool InputOperand(string caption, ConsoleColor? captionColor, [HOptional] ref string operandString, out decimal operand) {
		for(;;) {
			if(!CON.InputStringModify(caption, captionColor, _MaxInputCaptionLength_, ref operandString, HConsoleInputOptions.Confirm, ValidateInput)) {
				operand = default;
				return false;
			}

			if(HDecimal.TryParseInvariant(operandString, out operand, out var e))
				break;

			ReportErrorRedefineOperand(e);
		}

		return true;
	}

	/// <summary>
	/// Accepts only digits, '-' and '.', and an empty string passes. The arrangement is left to the
	/// parser, so '1-2' passes here but fails in TryParseInvariant.
	/// </summary>
	private static bool ValidateInput(string inputStr) {
		foreach(char c in inputStr)
			if(!HOps.IsBetween(c, '0', '9') && !HOps.IsOneOf<char>(c, '-', '.'))
				return false;

		return true;
	}


	/// <summary>
	/// Escape is appended at index 16, one past the 16 operation keys, and is mapped to -1. Any
	/// other hit folds by modulo 8, e.g. OemPlus at index 9 gives 1, which is Add.
	/// </summary>
	private static int AcceptOperationKey() {
		int keyItemIndex = CON.AcceptInputKey(HArray.Append<ConsoleKey>(_OperationKeyArray_, ConsoleKey.Escape),
											  HArray.Append<ConsoleModifiers>(_OperationModifierArray_, ConsoleModifiers.None));

		if(keyItemIndex == _OperationModifierArray_.Length) return -1;

		return keyItemIndex % _MainOperationKeyArray_.Length;
	}

} // end of static class Program

} // end of namespace ConsoleCalculator
