/*
 * String guards that return the string when it passes, so calls can wrap an argument inline.
 */
using System;


namespace LorvoZo
{
    public static class XHStringArgChecking
    {
        public static ArgumentException ArgumentException_EmptyString { get { return (new ArgumentException("String is empty.")); } }

        public static ArgumentException ArgumentException_WhiteSpaceString { get { return (new ArgumentException("String contains only whitespaces.")); } }

        public static string VerifyNotNullOrEmpty(string str)
        {
            XHArgChecking.VerifyNotNull(str);
            // A null string has already thrown ArgumentNullException, so only the exact empty
            // string reaches this test.
            if (str == "") throw (ArgumentException_EmptyString);
            return (str);
        }

        public static string VerifyNotNullOrWhiteSpace(string str)
        {
            VerifyNotNullOrEmpty(str);
            // Because the empty check runs first, "" gets the empty-string exception. Here only
            // strings made wholly of whitespace, such as three spaces, throw, and " a " passes.
            if (String.IsNullOrWhiteSpace(str)) throw (ArgumentException_WhiteSpaceString);
            return (str);
        }

        static XHStringArgChecking()
        {
            LorvoZo_Core.Access();
        }
    }
}
