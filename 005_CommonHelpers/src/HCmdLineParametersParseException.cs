namespace CommonHelpers {
    using System;
    using System.Runtime.Serialization;

    /// <summary>Represents HCmdLineParametersParse exceptions.</summary>
    [Serializable()]
    public class HCmdLineParametersParseException : HException {
        /// <summary>Initializes a new instance of the HCmdLineParametersParseException class with a specified error message.</summary>
        public HCmdLineParametersParseException([HOptional] string message) : base(AppendMessageComment(message)) { }

        /// <summary>Initializes a new instance of the HCmdLineParametersParseException class with a specified error message.</summary>
        public HCmdLineParametersParseException([HOptional] string message, Int32 zeroBasedPosition) : base(AppendMessageComment(message, zeroBasedPosition)) { }

        /// <summary>Initializes a new instance of the HCmdLineParametersParseException class with a specified error message.</summary>
        public HCmdLineParametersParseException([HOptional] string message, Int32 zeroBasedPosition, Boolean isInFullCmdLinePosition) : base(AppendMessageComment(message, zeroBasedPosition, isInFullCmdLinePosition)) { }

        /// <summary>Initializes a new instance of the HCmdLineParametersParseException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        public HCmdLineParametersParseException([HOptional] string message, Exception innerException) : base(AppendMessageComment(message), innerException) { }

        /// <summary>Initializes a new instance of the HCmdLineParametersParseException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        public HCmdLineParametersParseException([HOptional] string message, Exception innerException, Int32 zeroBasedPosition) : base(AppendMessageComment(message, zeroBasedPosition), innerException) { }

        /// <summary>Initializes a new instance of the HCmdLineParametersParseException class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
        public HCmdLineParametersParseException([HOptional] string message, [HOptional] Exception innerException, Int32 zeroBasedPosition, Boolean isInFullCmdLinePosition) : base(AppendMessageComment(message, zeroBasedPosition, isInFullCmdLinePosition), innerException) { }

        /// <summary>Initializes a new instance of the HCmdLineParametersParseException class with serialized data.</summary>
        protected HCmdLineParametersParseException(SerializationInfo info, StreamingContext context) : base(info, context) {}

        static HCmdLineParametersParseException() {
            CommonHelpers_Plus.Access();
        }

        /// <summary>
        /// isInFullCmdLinePosition only picks the wording. The default false describes a position
        /// counted from the arguments part.
        /// </summary>
        private static string AppendMessageComment(string message, Int32? zeroBasedPosition = null, Boolean isInFullCmdLinePosition = false) {
            // A negative position makes construction itself throw ArgumentException, even when
            // message is null.
            if (zeroBasedPosition != null && zeroBasedPosition < 0) throw new ArgumentException("Position parameter for \"HCmdLineParametersParseException\" constructor can not be negative.", "zeroBasedPosition");
            // A null message stays null, so any position given is dropped from the text.
            if (message == null) return null;
            // Negative positions were already rejected, so only the value returned here for an
            // absent position can fail the k >= 0 test below.
            Int32 k = HNullable.NullAsMinusOne(zeroBasedPosition);
            // The shown position is one-based, so zeroBasedPosition 0 appears as "#1". The checked
            // addition makes Int32.MaxValue throw OverflowException instead of wrapping to a
            // negative number.
            return  HString.FormatAsText("{0}{1}", message, k >= 0? HString.FormatAsText("\nCharacter position: #{0} ({1}).", checked(k + 1), isInFullCmdLinePosition? "from the start of full command line": "from parameters part of the command line"): "");
        }
    }
}
