/*
 * Reflection helpers over assemblies. They read build-configuration attributes, find an already
 * loaded assembly by simple name, load by full name when none is found, and identify the calling
 * and entry assemblies. The GetOrLoadAssembly overloads go through GetLoadedAssembly first, so an
 * assembly already present in the current AppDomain is reused and Assembly.Load runs only on a
 * miss. The trace check builds on the debug check, which in turn builds on GetConfigurationName.
 */
namespace CommonHelpers.WASM
{
    using System;
    using System.Configuration.Assemblies;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using HArrays;
    using HEscapingExceptions;
    using HText;
    using HTextLines;
    using HStacking;

    public static class HAssembly
    {
        public static string GetModuleName() { /*sc*/
            throw null;
        } /*fc*/

        public static string GetModuleName(Assembly assembly) { /*sc*/
            throw null;
        } /*fc*/


        public static string GetConfigurationName() { /*sc*/
            throw null;
        } /*fc*/

        public static string GetConfigurationName(Assembly assembly) { /*sc*/
            // Reads the assembly-level AssemblyConfigurationAttribute and returns its
            // Configuration text. It returns null when the assembly carries no such attribute. A
            // null assembly makes Attribute.GetCustomAttribute throw ArgumentNullException.
            var attr = (AssemblyConfigurationAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyConfigurationAttribute)); return attr != null ? attr.Configuration : null;
        } /*fc*/

        public static bool IsConfiguredForDebug() { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsConfiguredForDebug(Assembly assembly) { /*sc*/
            // An assembly counts as debug when a DebuggableAttribute disables JIT optimisation, or
            // otherwise when the configuration name equals "Debug" ignoring case. Because && binds
            // tighter than ||, a missing DebuggableAttribute simply falls through to the name
            // test. Example: with no DebuggableAttribute and configuration "debug", the result is
            // true.
            var d = (System.Diagnostics.DebuggableAttribute)Attribute.GetCustomAttribute(assembly, typeof(System.Diagnostics.DebuggableAttribute)); return d != null && d.IsJITOptimizerDisabled || string.Equals(GetConfigurationName(assembly), "Debug", StringComparison.OrdinalIgnoreCase);
        } /*fc*/

        public static bool IsConfiguredForTrace() { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsConfiguredForTrace(Assembly assembly) { /*sc*/
            // Trace is a superset of debug: any assembly the debug check accepts passes. Otherwise
            // the configuration name must equal "Trace", ignoring case. A null configuration name
            // never matches, so an assembly without the attribute counts as trace only if it
            // counts as debug.
            return IsConfiguredForDebug(assembly) || string.Equals(GetConfigurationName(assembly), "Trace", StringComparison.OrdinalIgnoreCase);
        } /*fc*/

        public static Attribute GetAttribute(Type attributeType) { /*sc*/
            throw null;
        } /*fc*/

        public static Attribute GetAttribute(Assembly assembly, Type attributeType) { /*sc*/
            throw null;
        } /*fc*/

        public static TAttribute GetAttribute<TAttribute>() where TAttribute : Attribute { /*sc*/
            throw null;
        } /*fc*/

        public static TAttribute GetAttribute<TAttribute>(Assembly assembly) where TAttribute : Attribute { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsMarkedWithAttribute(Type attributeType) { /*sc*/
            throw null;
        } /*fc*/

        public static bool IsMarkedWithAttribute(Assembly assembly, Type attributeType) { /*sc*/
            throw null;
        } /*fc*/


        public static Assembly GetLoadedAssembly([HOptional] string simpleName) { /*sc*/
            // Returns null at once for a null name. Otherwise it scans the assemblies currently
            // loaded into the AppDomain and returns the first whose simple name matches ignoring
            // case, or null when none does. Example: "system.xml" finds a loaded "System.Xml".
            // Nothing is loaded here; only assemblies already present are seen.
            return simpleName == null ? null : Array.Find(AppDomain.CurrentDomain.GetAssemblies(), a => string.Equals(a.GetName().Name, simpleName, StringComparison.OrdinalIgnoreCase));
        } /*fc*/

        public static Assembly GetOrLoadAssembly(string simpleName, AssemblyName loadName) { /*sc*/
            // The simple name is used only to look for an already loaded assembly, and
            // Assembly.Load with loadName runs only on a miss. A loaded assembly is therefore
            // returned even if its version or other identity parts differ from loadName.
            return GetLoadedAssembly(simpleName) ?? Assembly.Load(loadName);
        } /*fc*/

        public static Assembly GetOrLoadAssembly(string simpleName, string loadName) { /*sc*/
            // Same lookup-then-load order. A null simpleName skips the lookup and always reaches
            // Assembly.Load.
            return GetLoadedAssembly(simpleName) ?? Assembly.Load(loadName);
        } /*fc*/

        public static Assembly GetOrLoadAssembly(string simpleName, string loadNameFmt, params object[] parameters) { /*sc*/
            // Builds the load name with string.Format under the invariant culture, so numeric
            // arguments format the same on every machine. For example, "Lib{0}" with 64 yields
            // "Lib64" before the lookup-then-load step.
            return GetOrLoadAssembly(simpleName, string.Format(System.Globalization.CultureInfo.InvariantCulture, loadNameFmt, parameters));
        } /*fc*/

        public static AssemblyName GetCallingAssemblyName() { /*sc*/
            throw null;
        } /*fc*/

        /// <summary>
        /// NoInlining keeps this method as its own stack frame, so GetCallingAssembly reports the
        /// assembly of the method that called it. If it were inlined into its caller, the reported
        /// assembly could shift one frame further out.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCallingAssemblySimpleName() { /*sc*/
            return Assembly.GetCallingAssembly().GetName().Name;
        } /*fc*/

        public static string GetCallingAssemblyCodeBase() { /*sc*/
            throw null;
        } /*fc*/

        public static string GetCallingAssemblyModuleName() { /*sc*/
            throw null;
        } /*fc*/


        /// <summary>
        /// NoInlining has the same purpose here: GetCallingAssembly must see this method's caller,
        /// which is then compared with the entry assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEntryAssembly() { /*sc*/
            return IsEntryAssembly(Assembly.GetCallingAssembly());
        } /*fc*/

        public static bool IsEntryAssembly(Assembly assembly) { /*sc*/
            // A null assembly is never the entry assembly. GetEntryAssembly can itself be null
            // when there is no managed entry point, and then no non-null assembly compares equal.
            return assembly != null && assembly == Assembly.GetEntryAssembly();
        } /*fc*/

        public static Assembly AssemblyByName(string fullOrPartialName) { /*sc*/
            throw null;
        } /*fc*/

        public static Assembly GetByName(string fullOrPartialName) { /*sc*/
            throw null;
        }/*fc*/

        public static Assembly GetByName(string fullOrPartialName, bool throwOnFailure) { /*sc*/
            throw null;
        } /*fc*/

        public static Assembly GetOrLoadAssemblyWithArchitecture(string simpleName, string loadName) { /*sc*/
            throw null;
        } /*fc*/

        public static Assembly GetOrLoadAssemblyWithArchitecture(string simpleName, string loadNameFmt, params object[] parameters) { /*sc*/
            throw null;
        } /*fc*/
    }
}
