/*
 * Names the ASCII control codes 0 to 31 and DEL (127) as int constants, and classifies a code or
 * char as control, printable or letter by plain range tests. The char overloads widen to int and
 * reuse the int versions, so both forms give the same answers.
 */
using System.Diagnostics.CodeAnalysis;

namespace CommonHelpers.WASM {
    [SuppressMessage("Microsoft.Design", "CA1020:AvoidNamespacesWithFewTypes")]
    public static class HAscii {
        public const int NUL = 0;   // Null
        public const int SOH = 1;
        public const int STX = 2;
        public const int ETX = 3;
        public const int EOT = 4;
        public const int ENQ = 5;
        public const int ACK = 6;
        public const int BEL = 7;   // Звонок
        public const int BS = 8;   // Забой
        public const int HT = 0x9; // Горизонтальная табуляция
        public const int LF = 0xA;   // Перевод строки
        /// <summary>
        /// Same value as LF; HTextBuilder.ToLines tests both names.
        /// </summary>
        public const int NL = 0xA;
        public const int VT = 0xB;   // Вертикальная табуляция
        public const int FF = 0xC;      // Перевод страницы
        public const int CR = 0xD;   // Возврат каретки
        public const int SO = 0xE;   // Смена регистра
        public const int SI = 0xF;   // Смена регистра
        public const int DLE = 0X10;  // Смена режима передачи данных
        public const int DC1 = 0X11;  // Управление устройством 1
        /// <summary>
        /// Alias of DC1 with the same value; XOF below likewise equals DC3.
        /// </summary>
        public const int XON = 0X11;  // Управление устройством 1
        public const int DC2 = 0X12;  // Управление устройством 2
        public const int DC3 = 0X13;  // Управление устройством 3
        public const int XOF = 0X13;  // Управление устройством 3
        public const int DC4 = 0X14;  // Управление устройством 4
        public const int NAK = 0X15;  // Отрицательное подтверждение
        public const int SYN = 0X16;
        public const int ETB = 0X17;  // Конец блока 
        public const int CAN = 0X18;  // Ошибка передачи пакета 
        public const int EM = 0X19;
        public const int SUB = 0X1A;  // Подстановка
        public const int ESC = 0X1B;  // Escape
        public const int FS = 0X1C;  // Разделитель файлов
        public const int GS = 0X1D;  // Разделитель групп
        public const int RS = 0X1E;   // Разделитель записей
        public const int US = 0X1F;   // Разделитель элементов

        public const int DEL = 127;


        /// <summary>
        /// Passes accountDel false, so DEL (127) is not a control code here.
        /// </summary>
        public static bool IsControl(int code) {
            return HAscii.IsControl(code, false);
        }


        public static bool IsControl(int code, bool accountDel) {
            // Codes 0 to 31 always count, while negative codes and codes above 31 fall through.
            // IsControl(127) is false and IsControl(127, true) is true.
            if (((NUL <= code) && (code <= US))) {
                return true;
            }
            if (accountDel && (code == DEL)) {
                return true;
            }
            return false;
        }


        public static bool IsPrintable(char ch) {
            return HAscii.IsPrintable((int)ch);
        }


        public static bool IsPrintable(int code) {
            // The range is 33 to 126, so space (32) is excluded: IsPrintable(' ') is false while
            // '!' and '~' are true.
            return (('!' <= code) && (code <= '~'));

        }


        public static bool IsLetter(char ch) {
            return HAscii.IsLetter((int)ch);
        }


        public static bool IsLetter(int code) {
            // Only the 52 ASCII letters match; a char such as 'é' has a code outside both ranges
            // and gives false.
            return (('A' <= code) && (code <= 'Z')) ||
                (('a' <= code) && (code <= 'z'));
        }
    }
}
