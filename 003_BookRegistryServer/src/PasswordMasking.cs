/*
 * Converts user passwords to and from a masked byte form by XOR with a 60-byte mask, which Prepare
 * parses once from the startup configuration. Prepare has to run first, because both conversions
 * read UserPasswordMask, and that property throws while the mask is unset. Each password character
 * becomes two bytes, high byte first, and each byte is XORed with the mask byte at the same
 * position. Masking and unmasking are therefore inverse operations for passwords of up to 30
 * characters.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Globalization;
using System.Text;

using CommonHelpers;


namespace BookRegistry.Server
{

internal static class PasswordMasking
{
    private static byte[] _UserPasswordMask_;
    public  static byte[]  UserPasswordMask => _UserPasswordMask_ ??
        throw new InvalidOperationException("User password mask has not been initialized (\"{PasswordMasking}\").");

    public static void Prepare ()
    {
        string configMaskStr = StartupData.UserPasswordMask;

        try
        {
            DoPrepare(configMaskStr);
        }
        catch ( Exception error )
        {
            // Any parse failure is rethrown through StartupData.ConfigParameterError, naming the
            // UserPasswordMask parameter.
            throw StartupData.ConfigParameterError("UserPasswordMask", error);
        }
    }

    private static void DoPrepare ( string configMaskStr )
    {
        // NOTE:
        // The mask has 60 bytes, i.e. 120 hexadecimal digits are expected.

        int MaskBytes = 60;
        int MaskDigits = MaskBytes * 2;

        if ( ! configMaskStr.StartsWith("0x") )
            throw new HUnsuccessException("User password mask must start with \"0x\"-prefix.");

        // Once the prefix is dropped, exactly 120 hex digits must remain, and they are read as 60
        // pairs. For example, the digit pair "A0" becomes byte 160.
        configMaskStr = configMaskStr.Substring(2);

        if ( configMaskStr.Length != MaskDigits || configMaskStr.Length != 120 )
            throw new HUnsuccessException("Incorrect user password mask length of string.");

        using ( var memStream = new MemoryStream() )
        {
            for ( int i = 0; i < MaskDigits; i += 2 )
            {
                string hexByte = configMaskStr.Substring(i, 2);

                if ( ! Byte.TryParse( hexByte, NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo,
                        out byte  hexValue) )
                {
                    throw new HUnsuccessException("Incorrect character(s) in user password mask.");
                }
                memStream.WriteByte(hexValue);
            }

            byte[] binaryMask = memStream.ToArray();

            if ( binaryMask.Length != MaskBytes )
                throw HAssertionFailedExceptionCreator.Create( "User password binary mask length {0} differs from expected value {1}.",
                                                                    binaryMask.Length, MaskBytes );
            // The field is assigned only after every pair has parsed, so a failed Prepare leaves
            // it unchanged.
            _UserPasswordMask_ = binaryMask;
        }
    }

    public static byte[]  MaskUserPassword ( string password )
    {
        // NOTE:
        // With the given user password mask currently, the password length is limited to 30 characters,
        // since we are using 2-byte Unicode characters, and have only 60 byte-long mask.

        int pswLength = password.Length;

        // Returns null for more than 30 characters, because 30 characters at 2 bytes each use the
        // whole 60-byte mask.
        if ( pswLength > 30 )
            return null;

        byte[]  passwordMask = UserPasswordMask;

        using ( var memStream = new MemoryStream() )
        {
            for ( int charIndex = 0;  charIndex < password.Length;  charIndex++ )
            {
                int charCode = password[charIndex];

                for ( int byteIndex = 0; byteIndex < 2; byteIndex++ )
                {
                    int byteShift = (1 - byteIndex) * 8;  // 8 or 0

                    // For 'A' (code 0x0041) at index 0, byte 0 is 0x00 XOR mask[0] and byte 1 is
                    // 0x41 XOR mask[1].
                    int  maskedByteValue = ((charCode >> byteShift) & 0xFF) ^ passwordMask[ charIndex * 2 + byteIndex ];
                    memStream.WriteByte( (byte)( maskedByteValue ) );
                }
            }

            return memStream.ToArray();
        }
    }

    public static string  UnmaskUserPassword ( byte[]  passwordData )
    {
        int dataLength = passwordData.Length;

        // Returns null for data longer than 60 bytes or of odd length, since each character needs
        // a whole pair of bytes.
        if ( dataLength > 60 || HArith.IsOdd(dataLength) )
            return null;

        byte[]  passwordMask = UserPasswordMask;

        var  builder = new StringBuilder();

        for ( int byteIndex = 0;  byteIndex < dataLength;  byteIndex += 2 )
        {
            int  charCode = 0;

            for ( int j = 0; j < 2; j++ )
            {
                int byteShift = (1 - j) * 8;  // 8 or 0  -  is shift value for high-order byte, and next low-order value.

                charCode |= ( passwordData[ byteIndex + j ] ^ passwordMask[ byteIndex + j ] ) << byteShift;
            }

            builder.Append( (char)charCode );
        }

        return  builder.ToString();
    }
}

}
