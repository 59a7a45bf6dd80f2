/*
 * Names the ASCII control codes as int constants and classifies character codes as control,
 * printable or Latin letter. The constants cover 0 to 31 plus DEL at 127, with NL/LF, DC1/XON and
 * DC3/XOF as aliases for the same values.
 */
namespace CommonHelpers
{
  public static class HAscii
  {
    public const int NUL = 0;
    public const int SOH = 1;
    public const int STX = 2;
    public const int ETX = 3;
    public const int EOT = 4;
    public const int ENQ = 5;
    public const int ACK = 6;
    public const int BEL = 7;
    public const int BS = 8;
    public const int HT = 9;
    public const int NL = 10;
    public const int LF = 10;
    public const int VT = 11;
    public const int FF = 12;
    public const int CR = 13;
    public const int SO = 14;
    public const int SI = 15;
    public const int DLE = 16;
    public const int DC1 = 17;
    public const int XON = 17;
    public const int DC2 = 18;
    public const int DC3 = 19;
    public const int XOF = 19;
    public const int DC4 = 20;
    public const int NAK = 21;
    public const int SYN = 22;
    public const int ETB = 23;
    public const int CAN = 24;
    public const int EM = 25;
    public const int SUB = 26;
    public const int ESC = 27;
    public const int FS = 28;
    public const int GS = 29;
    public const int RS = 30;
    public const int US = 31;
    public const int DEL = 127;

    public static bool IsControl(int code)
    {
      // Includes DEL; the two-argument overload lets callers leave DEL out, e.g. IsControl(127,
      // false) is false.
      return (code >= NUL && code <= US || code == DEL);
    }

    public static bool IsControl(int code, bool accountDel)
    {
      return (code >= NUL && code <= US || (accountDel && code == DEL));
    }

    public static bool IsPrintable(char ch) => IsPrintable((int)ch);

    /// <summary>
    /// Printable means only "not a control code", so negative codes and codes above 127 also count,
    /// e.g. 200 gives true.
    /// </summary>
    public static bool IsPrintable(int code) => !IsControl(code);

    public static bool IsLetter(char ch) => IsLetter((int)ch);

    public static bool IsLetter(int code)
    {
      // Only ASCII letters match; a code such as 233 gives false.
      return (code >= (int)'A' && code <= (int)'Z' || code >= (int)'a' && code <= (int)'z');
    }
  }
}
