using CommonHelpers;

namespace MyFlat
{
    /// <summary>Amusing page input data.</summary>
    public class AmusingPageInput
    {
        /// <summary>Get months of transaction flag.</summary>
        public bool GetMonthList { get; set; }
    }
}
