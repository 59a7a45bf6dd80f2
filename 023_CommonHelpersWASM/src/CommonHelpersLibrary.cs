/*
 * Static entry points of the helpers library. Two flag properties report a full-functional mode
 * and WASM, and three parameterless calls verify, check the environment for, and access that mode.
 * Two Initialize overloads exist, one of which takes CommonHelpersInitFlags. A family of GetOrLoad
 * methods each return an Assembly. The internal InitializationFlags property makes the flags
 * readable by other types in this assembly, and its nullable type leaves room for a null value.
 */
namespace CommonHelpers.WASM
{
    using System;
    using System.Reflection;
    using System.Collections.Concurrent;
    using HArrays;
    using HEscapingExceptions;
    using HStacking;

    public static class CommonHelpersLibrary
    {
        public static bool IsInFullFunctionalMode => throw null;
        public static bool IsWASM => throw null;
        
        public static void VerifyInFullFunctionalMode() { /*sc*/
            throw null;
		} /*fc*/ 

        public static void VerifyEnvironmentForFFM() { /*sc*/
            throw null;
        } /*fc*/

        public static void AccessFullFunctionalMode() { /*sc*/
            throw null;
        } /*fc*/

        public static void Initialize() { /*sc*/
            throw null;
        } /*fc*/
        /// <summary>
        /// CLSCompliant(false) marks only this overload as outside the Common Language
        /// Specification. Languages limited to CLS may therefore be able to call only the
        /// parameterless Initialize.
        /// </summary>
        [CLSCompliant(false)]
        public static void Initialize([HOptional] CommonHelpersInitFlags initializationFlags) { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// Declared internal, so code outside this assembly and its friend assemblies cannot read
        /// it.
        /// </summary>
        static internal CommonHelpersInitFlags? InitializationFlags => throw null;

        public static Assembly GetOrLoadCommonHelpersAssembly()
        { /*sc*/
            throw null;
        } /*fc*/
        public static Assembly GetOrLoadCommonHelpersAssembly_2()
        { /*sc*/
            throw null;
        } /*fc*/
        public static Assembly GetOrLoadCommonHelpersAssembly_3()
        { /*sc*/
            throw null;
        } /*fc*/
        public static Assembly GetOrLoadCommonHelpersAssembly_Sys()
        { /*sc*/
            throw null;
        } /*fc*/
        public static Assembly GetOrLoadCommonHelpersAssembly_CPP()
        { /*sc*/
            throw null;
        } /*fc*/
        public static Assembly GetOrLoadUserWinAssembly()
        { /*sc*/
            throw null;
        } /*fc*/
        public static Assembly GetOrLoadWFXAssembly()
        { /*sc*/
            throw null;
        } /*fc*/
    }
}
