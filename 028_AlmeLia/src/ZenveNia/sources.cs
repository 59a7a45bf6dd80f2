/*
 * Wraps a native barcode-drawing library. Win32_RECT carries the target bounds by reference into
 * the native draw calls, and DrawingOptions flags adjust alignment and margins. The library keeps
 * its own last-error state, which Helpers reads back through the error entry points. ErrorCodes
 * and ExErrorCodes name numeric error values.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ZenveNia {
    /// <summary>
    /// Sequential layout keeps the fields in left, top, right, bottom order so the struct matches a
    /// Win32 RECT when passed by ref.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Win32_RECT {
        public int left;
        public int top;
        public int right;
        public int bottom;

        /// <summary>
        /// Checked subtraction throws OverflowException instead of wrapping; for example, right
        /// int.MaxValue with left -1 throws.
        /// </summary>
        public int Width { get { return checked(right - left); } }
        public int Height { get { return checked(bottom - top); } }

        /// <summary>
        /// Width and height become exclusive edges: left 10 with width 5 gives right 15.
        /// </summary>
        public Win32_RECT(int left, int top, int width, int height) {
            this.left = left;
            this.top = top;
            this.right = checked(left + width);
            this.bottom = checked(top + height);
        }

        /// <summary>
        /// The sums are taken in float before truncating toward zero, so left 1.6 with width 2.6
        /// gives left 1 and right 4, a width of 3. Out-of-range values throw OverflowException.
        /// </summary>
        public Win32_RECT(float left, float top, float width, float height) {
            this.left = checked((int)left);
            this.top = checked((int)top);
            this.right = checked((int)(left + width));
            this.bottom = checked((int)(top + height));
        }

        public Win32_RECT(Rectangle rect) {
            this.left = rect.Left;
            this.top = rect.Top;
            this.right = rect.Right;
            this.bottom = rect.Bottom;
        }

        /// <summary>
        /// Each edge is truncated on its own, so the resulting width can differ from rect.Width.
        /// </summary>
        public Win32_RECT(RectangleF rect) {
            this.left = checked((int)rect.Left);
            this.top = checked((int)rect.Top);
            this.right = checked((int)rect.Right);
            this.bottom = checked((int)rect.Bottom);
        }

        /// <summary>
        /// ClientRectangle is in client coordinates, so left and top come out as 0.
        /// </summary>
        public Win32_RECT(System.Windows.Forms.Control control) {
            if (control == null)
                throw new ArgumentNullException("control");
            var rc = control.ClientRectangle;
            this.left = rc.Left;
            this.top = rc.Top;
            this.right = rc.Right;
            this.bottom = rc.Bottom;
        }

        /// <summary>
        /// Width and Height are checked, so this can throw on extreme edges.
        /// </summary>
        public Rectangle ToRectangle() {
            return new Rectangle(left, top, Width, Height);
        }

        public RectangleF ToRectangleF() {
            return new RectangleF(left, top, Width, Height);
        }

        public override string ToString() {
            return ToRectangle().ToString();
        }
    }

    internal static class Helpers {
        /// <summary>
        /// Each property access queries the native library again.
        /// </summary>
        public static int LastErrorCode {
            get { return Functions.LastErrorCode(); }
        }

        public static int LastErrorExCode {
            get { return Functions.LastErrorExCode(); }
        }

        /// <summary>
        /// PtrToStringUni returns null when the native pointer is IntPtr.Zero.
        /// </summary>
        public static string LastErrorMessage {
            get { return Marshal.PtrToStringUni(Functions.LastErrorMessage()); }
        }
    }

    /// <summary>
    /// The combined alignments are ORs of single flags: 5 is Left|Top (1|4) and 10 is Right|Bottom
    /// (2|8).
    /// </summary>
    [Flags]
    internal enum DrawingOptions : uint {
        LeftAlignment = 0x0001u,
        RightAlignment = 0x0002u,
        TopAlignment = 0x0004u,
        BottomAlignment = 0x0008u,
        AddMargins = 0x0010u,
        AllowEmptyResult = 0x0020u,
        TestSpaceOutline = 0x0040u,
        LeftTopAlignment = 0x0000_0005u,
        RightTopAlignment = 0x0000_0006u,
        LeftBottomAlignment = 0x0000_0009u,
        RightBottomAlignment = 0x0000_000Au,
    }

    internal static class ErrorCodes {
        public const int NoError = 0x00000000;
        public const int GenericError = 0x00000001;
        public const int SystemError = 0x00000002;
        public const int InsufficientBounds = 0x00000003;
        public const int QRFunctionFailure = 0x00000004;
    }

    internal static class ExErrorCodes {
        public const int IncorrectParameters = 1;
        public const int InputDataOverflow = 2;
        public const int NullDeviceHandle = 3;
    }

    internal static class Functions {
        /// <summary>
        /// Boolean return values marshal as a four-byte BOOL by default.
        /// </summary>
        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_Initialize", ExactSpelling = true, SetLastError = false, CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean Initialize();

        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_LastErrorCode", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int LastErrorCode();

        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_LastErrorExCode", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int LastErrorExCode();

        /// <summary>
        /// Declared as IntPtr rather than string, so the marshaler never tries to free the native
        /// buffer; Helpers converts it.
        /// </summary>
        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_LastErrorMessage", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr LastErrorMessage();

        /// <summary>
        /// Returns an ANSI pointer, which would need PtrToStringAnsi, not PtrToStringUni.
        /// </summary>
        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_LastErrorMessage_A", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr LastErrorMessage_A();

        // Resets the last error code to 0 (NoError).
        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_ResetLastError", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void ResetLastError();

        /// <summary>
        /// boundsRect goes by ref so native code gets a pointer to the RECT; data marshals as
        /// UTF-16.
        /// </summary>
        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_DrawBarcode", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean DrawBarcode(IntPtr hDevice, ref Win32_RECT boundsRect, string data);

        /// <summary>
        /// OptionalAttribute lets C# callers omit drawingOptions, which then passes 0 (no flags).
        /// </summary>
        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_DrawBarcodeEx", ExactSpelling = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean DrawBarcodeEx(
            IntPtr hDevice, ref Win32_RECT boundsRect, string data,
            [Optional]DrawingOptions drawingOptions);

        /// <summary>
        /// The byte array is passed as a pointer to its first element; the caller must encode the
        /// text itself.
        /// </summary>
        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_DrawBarcode_A", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean DrawBarcode_A(
            IntPtr hDevice, ref Win32_RECT boundsRect, byte[] ansiData);

        [DllImport("ZenveNia.dll", EntryPoint = "BelrariaBC2D_DrawBarcodeEx_A", ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern Boolean DrawBarcodeEx_A(
            IntPtr hDevice, ref Win32_RECT boundsRect, byte[] ansiData,
            [Optional]DrawingOptions drawingOptions);
    }
}
