/*
 * Masks passwords in memory by XOR with a random 16-byte mask that Prepare creates.
 * MaskUserPassword and UnmaskUserPassword apply the same mask to UTF-16 bytes, so each one undoes
 * the other. Prepare must run before either of them, and calling it again leaves earlier masked
 * data unreadable.
 */
using System;
using System.Security.Cryptography;
using System.Text;



namespace BookRegistry.Server
  {
  internal static class PasswordMasking
    {
    public static byte[] UserPasswordMask {get; private set;} = default;



    public static void Prepare()
      {
      var Mask = new Byte [16];

      RandomNumberGenerator.Fill (Mask);

      UserPasswordMask = Mask;
      }



    public static byte[] MaskUserPassword (string password)
      {
      if (UserPasswordMask is null)
        throw new InvalidOperationException ("User password mask is empty.");

      var MaskLength = UserPasswordMask.Length;
      var BinaryMessage = Encoding.Unicode.GetBytes (password);
      var Message = new Byte [BinaryMessage.Length];

      // The mask repeats every 16 bytes, so index 16 reuses mask byte 0. Each UTF-16 character is
      // two bytes, so a 10-character password yields 20 masked bytes.
      for (int i = 0; i < BinaryMessage.Length; i++)
        Message [i] = (Byte)(BinaryMessage [i] ^ UserPasswordMask [i % MaskLength]);

      return Message;
      }



    public static string UnmaskUserPassword (byte[] passwordData)
      {
      if (UserPasswordMask is null)
        throw new InvalidOperationException ("User password mask is empty.");

      var MaskLength = UserPasswordMask.Length;
      var Message = new Byte [passwordData.Length];

      for (int i = 0; i < passwordData.Length; i++)
        Message [i] = (Byte)(passwordData [i] ^ UserPasswordMask [i % MaskLength]);

      return Encoding.Unicode.GetString (Message);
      }
    }
  }
