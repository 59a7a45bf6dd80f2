using CommonHelpers;

namespace MyFlat
{
    /// <summary>Home page input data.</summary>
    public class HomePageInputBase
    {
        /// <summary>User's account code.</summary>
        public string AccountCode { get; set; }

        /// <summary>User's access code.</summary>
        public string AccessCode { get; set; }

        /// <summary>Login checking message.</summary>
        public string LoginChecking { get; set; }
    }
}
