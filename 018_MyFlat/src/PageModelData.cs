using CommonHelpers;
using System;

namespace MyFlat
{
    /// <summary>Page model common data.</summary>
    public class PageModelData: ICloneable
    {
        /// <summary>User's session is open flag.</summary>
        public readonly bool IsUserSessionOpen;

        /// <summary>Any server-side error messages.</summary>
        /// <remarks>Non-zero length array means some server side errors.</remarks>
        [HOptionalValue(null)]
        public readonly string[] ErrorMessages; 

        /// <summary>Current user name.</summary>
        public readonly string UserName;

        /// <summary>Login date and time.</summary>
        public readonly DateTime LoginTime;

        /// <summary>Session Guid.</summary>
        public readonly Guid UserSessionId;

        /// <summary>Registration date.</summary>
        /// <remarks>Value <see cref="DateTime.MinValue"/> means any error occurred.</remarks>
        public readonly DateTime RegistrationDate;

        /// <summary>Current user is administrator flag.</summary>
        public readonly bool IsAdministrator;

        /// <summary>Current user initials.</summary>
        public readonly string UserInitials;

        /// <summary>Is at least on error message.</summary>
        public bool HasErrors { get { return ErrorMessages?.Length > 0; } }

        /// <summary>Error messages count.</summary>
        public int ErrorCount { get { return ErrorMessages == null ? 0 : ErrorMessages.Length; } }

        /// <summary>Not null version of error messages array.</summary>
        public string[] ErrorMessagesNN { get { return ErrorMessages ?? HUtilities.EmptyArray<string>.Value; } }

        /// <summary>Not null value of <see cref="UserName"/> property.</summary>
        public string UserNameNN { get { return HUtilities.EmptyStringIfNull(UserName); } }

        /// <summary>Not null value of <see cref="UserInitials"/> property.</summary>
        public string UserInitialsNN { get { return HUtilities.EmptyStringIfNull(UserInitials); } }

        /// <summary>Clone this object (<see cref="ICloneable.Clone"/> method).</summary>
        object ICloneable.Clone() { return MemberwiseClone(); }
    }
}
