using System;
using System.Runtime.CompilerServices;


namespace CommonHelpers.WASM {
    public static class HEnvironment {
        private static bool? isWASMSpecification;

        /// <summary>
        /// Always throws; there is no domain user to report in this environment.
        /// </summary>
        public static string DomainUserName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                throw new NotSupportedException();
            }
        }


        /// <summary>
        /// An explicit value set by SpecifyIsWASM wins; with none set, it asks the runtime whether
        /// it is in a browser.
        /// </summary>
        public static bool IsWASM {
            get {
                var specification = HEnvironment.isWASMSpecification;
                if (specification.HasValue) {
                    return specification.Value;
                }
#if NETFRAMEWORK
                return false;
#else
                return OperatingSystem.IsBrowser();
#endif
            }
        }


        public static bool? IsWASMSpecification {
            get { return HEnvironment.isWASMSpecification; }
        }


        public static void SpecifyIsWASM() {
            HEnvironment.SpecifyIsWASM(true);
        }


        /// <summary>
        /// Passing null clears the override, so detection falls back to OperatingSystem.IsBrowser.
        /// </summary>
        public static void SpecifyIsWASM(bool? value) {
            HEnvironment.isWASMSpecification = value;
        }
    }
}
