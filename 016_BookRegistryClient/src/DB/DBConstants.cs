/*
 * Holds shared database constants: field size limits and status GUIDs grouped by procedure class.
 * Several procedure classes reuse values from SPCommonStatuses, so the same GUID can mean
 * different things depending on the call that returned it. IncorrectInput surfaces as SelectBooks'
 * incorrect sorting key, and NotFound serves both RemoveBook and UpdateBook.
 */
using System;

namespace BookRegistry.Client.DB
{
    public static class DBConstants
    {
        public const int NormalNameCapacity = 50;

        public const int LongNameCapacity = 100;

        public const int TinyNameCapacity = 15;

        public const int StringNoCapacity = 30;
        
        public const int LoginNameCapacity = 20;

        public const int UserPasswordMaxLength = 30;

        /// <summary>
        /// The byte capacity is twice the character limit: 30 characters map to 60 bytes.
        /// </summary>
        public const int UserPasswordByteCapacity = 60;
    }

    public static class GetServiceUser_SP
    {
        /// <summary>Null argument.</summary>
        public static readonly Guid Status_EmptyLoginName = Guid.Parse("083C7130-ED90-4DF8-BBC1-89B898143BC9");
    }

    internal static class SPCommonStatuses
    {
        public static readonly Guid NotFound = Guid.Parse("C761AEE1-7CFD-4CFC-9D97-68FD73120E30");
        public static readonly Guid NothingSpecified = Guid.Parse("983B8C40-F71E-4CCE-9738-F1400496DFA2");
        public static readonly Guid IncorrectInput = Guid.Parse("65B56323-128E-447C-8458-A4E1F02A1ABB");
        public static readonly Guid ArtificialError = Guid.Parse("E3A8192C-47EC-4DF8-AD30-D8868ECF51B0");
    }


    public static class SelectBooks_SP
    {
        /// <summary>Null input value.</summary>
        public static readonly Guid Status_NothingSpecified = SPCommonStatuses.NothingSpecified;
        /// <summary>Invalid 'SortingKey' value.</summary>
        public static readonly Guid Status_IncorrectSortingKey = SPCommonStatuses.IncorrectInput;
    }


    public static class RemoveBook_SP
    {
        /// <summary>Not found by specified ID.</summary>
        public static readonly Guid Status_NotFound = SPCommonStatuses.NotFound;
    }

    public static class UpdateBook_SP
    {
        /// <summary>Not found by specified ID.</summary>
        public static readonly Guid Status_NotFound = SPCommonStatuses.NotFound;
        /// <summary>On validation of ISBN.</summary>
        public static readonly Guid Status_AllreadyExists_ISBN = Guid.Parse("A323F214-83F0-464A-8F2F-F0F455F63649");
    }
}
