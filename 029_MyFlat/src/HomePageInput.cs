/*
 * Bound login form fields. HomePageInputBase copies the three text fields from a HomePageInput and
 * leaves out the OpenSession and CloseSession flags, which is the shape HomePageModel keeps in
 * InputPreserve.
 */
using System;
using CommonHelpers;
using DebugCodes;

namespace MyFlat {

    public class HomePageInputBase {
        public String AccountCode { get; set; }
        public String AccessCode { get; set; }
        public String LoginChecking { get; set; }

        public HomePageInputBase(HomePageInput input) {
            HArgChecking.VerifyNotNull(input);
            AccountCode = input.AccountCode;
            AccessCode = input.AccessCode;
            LoginChecking = input.LoginChecking;
        }

        internal HomePageInputBase() { }
    }

    public class HomePageInput: HomePageInputBase {
        public Boolean OpenSession { get; set; }
        public Boolean CloseSession { get; set; }
    }
}
