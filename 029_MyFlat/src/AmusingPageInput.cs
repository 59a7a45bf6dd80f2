/*
 * Holds the single GetMonthList flag bound from a request to the amusing page.
 */
using System;

namespace MyFlat {

    public class AmusingPageInput {
        public Boolean GetMonthList { get; set; }
    }
}
