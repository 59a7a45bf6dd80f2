/*
 * Classifies integer codes and chars against ASCII ranges: control codes 0x00–0x1F (DEL 0x7F only
 * on request), printable 0x20–0x7E, and the Latin letters A–Z and a–z. Several constants share a
 * value, such as LF and NL, DC1 and XON, and DC3 and XOF.
 */
namespace CommonHelpers
{
	public static class HAscii
	{
		public const int NUL = 0x00, SOH = 0x01, STX = 0x02, ETX = 0x03, EOT = 0x04, ENQ = 0x05, ACK = 0x06, BEL =
			0x07, BS = 0x08, HT = 0x09, LF = 0x0A, NL = 0x0A, VT = 0x0B, FF = 0x0C, CR = 0x0D, SO = 0x0E, SI = 0x0F, DLE
			= 0x10, DC1 = 0x11, XON = 0x11, DC2 = 0x12, DC3 = 0x13, XOF = 0x13, DC4 = 0x14, NAK = 0x15, SYN = 0x16, ETB
			= 0x17, CAN = 0x18, EM = 0x19, SUB = 0x1A, ESC = 0x1B, FS = 0x1C, GS = 0x1D, RS = 0x1E, US = 0x1F, DEL =
			0x7F;

		// -

		public static bool IsControl(int code) => IsControl(code, false);

		/// <summary>
		/// Negative codes and codes above 0x1F are false, and 0x7F counts only when accountDel is
		/// true.
		/// </summary>
		public static bool IsControl(int code, bool accountDel) =>
			code >= NUL && code <= US || accountDel && code == DEL;

		public static bool IsPrintable(char ch) => IsPrintable((int)ch);

		public static bool IsPrintable(int code) => code >= 0x20 && code <= 0x7E;

		// -

		public static bool IsLetter(char ch) => HOps.IsBetween(ch, 'A', 'Z') || HOps.IsBetween(ch, 'a', 'z');

		/// <summary>
		/// The range check stops the cast from wrapping: without it, 0x10041 would become 'A' and
		/// count as a letter.
		/// </summary>
		public static bool IsLetter(int code) => code >= 0 && code <= 0xFFFF && IsLetter((char)code);

		// +

		static HAscii()
		{
			CommonHelpers_Core.Access();
		}
	}
}
