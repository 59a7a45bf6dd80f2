using CommonHelpers;

namespace MyFlat
{
    /// <summary>Home page input data.</summary>
    public class HomePageInput: HomePageInputBase
    {
        /// <summary>Open new user session flag.</summary>
        public bool OpenSession { get; set; }

        /// <summary>Close current user session flag.</summary>
        public bool CloseSession { get; set; }
    }
}
