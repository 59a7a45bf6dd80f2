using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Diagnostics.CodeAnalysis;

namespace LorvoZo
{
  /// -------------------------------------------------------------------------------------------------
  /// <summary>
  /// Helper method associated with the Assembly object or attributes it may have.
  /// </summary>
  /// -------------------------------------------------------------------------------------------------

  public static class XHAssembly
  {
    // *************************************************************************
    //  Public Methods
    // *************************************************************************

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns calling assembly module name.
    /// </summary>
    /// -----------------------------------------------------------------------
    public static string GetModuleName()
    {
      // Assembly.GetCallingAssembly is read here so the assembly that called this public method is
      // the one used; moving the call into a helper would report this library instead.
      return GetModuleName(Assembly.GetCallingAssembly());
    } // GetModuleName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns the specified assembly module name.
    /// </summary>
    /// <param name="assembly">The assembly.</param>
    /// <returns>Module name.</returns>
    /// -----------------------------------------------------------------------
    public static string GetModuleName( Assembly assembly )
    {
      // Preconditions
      XHArgChecking.VerifyNotNull( assembly );

      // The first module is taken as the assembly's module name; for a single-module assembly this
      // is the file holding the manifest.
      return assembly.GetModules()[ 0 ].Name;
    } // GetModuleName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns calling assembly configuration name.
    /// </summary>
    /// <returns>Configuration name.null if not present.</returns>
    /// -----------------------------------------------------------------------
    public static string GetConfigurationName()
    {
      return GetConfigurationName( Assembly.GetCallingAssembly() );
    } // GetConfigurationName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns specified assembly configuration name.
    /// </summary>
    /// <param name="assembly">The assembly.</param>
    /// <returns>Configuration name. null if not present.</returns>
    /// -----------------------------------------------------------------------
    public static string GetConfigurationName( Assembly assembly )
    {
      // Goes through GetAttribute, so an assembly carrying more than one configuration attribute
      // throws instead of picking one.
      AssemblyConfigurationAttribute srcAttribute =
          GetAttribute<AssemblyConfigurationAttribute>( assembly );
      // A missing attribute yields null rather than an empty string, which IsConfiguredForDebug
      // then treats as not Debug.
      return srcAttribute != null ? srcAttribute.Configuration : null;
    } // GetConfigurationName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns true if calling assembly is configured for Debug.
    /// </summary>
    /// <returns>true if assembly configured for Debug.</returns>
    /// -----------------------------------------------------------------------
    public static bool IsConfiguredForDebug()
    {
      return IsConfiguredForDebug( Assembly.GetCallingAssembly() );
    } // IsConfiguredForDebug

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns true if specified assembly is configured for Debug.
    /// </summary>
    /// <param name="assembly">The assembly.</param>
    /// <returns>true if assembly configured for Debug.</returns>
    /// -----------------------------------------------------------------------
    public static bool IsConfiguredForDebug( Assembly assembly )
    {
      // The match is case-insensitive and exact, so "debug" counts while "Debug x86" or a null
      // configuration does not.
      return XHString.Equals( GetConfigurationName( assembly ), "Debug", true );
    } // IsConfiguredForDebug

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns true if calling assembly is configured for Trace.
    /// </summary>
    /// <returns>true if assembly configured for Trace.</returns>
    /// -----------------------------------------------------------------------
    public static bool IsConfiguredForTrace()
    {
      return IsConfiguredForTrace( Assembly.GetCallingAssembly() );
    } // IsConfiguredForTrace

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns true if specified assembly is configured for Trace.
    /// </summary>
    /// <param name="assembly">The assembly.</param>
    /// <returns>true if assembly configured for Trace.</returns>
    /// -----------------------------------------------------------------------
    public static bool IsConfiguredForTrace( Assembly assembly )
    {
      // Trace is decided by the presence of the marker attribute alone, not by the configuration
      // string, so a Debug build is not Trace unless it is marked.
      return IsMarkedWithAttribute( assembly, typeof( XHTraceConfigurationAttribute ) );
    } // IsConfiguredForTrace

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns an attribute of the given type marked on calling assembly. Only
    /// one such attribute can be marked otherwise an exception is thrown.
    /// </summary>
    /// <param name="attributeType">Type of attribute.</param>
    /// <returns>Attribute. null if not present.</returns>
    /// -----------------------------------------------------------------------
    public static Attribute GetAttribute( Type attributeType )
    {
      return GetAttribute( Assembly.GetCallingAssembly(), attributeType );
    } // GetAttribute

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns an attribute of the given type marked on given assembly. Only
    /// one such attribute can be marked otherwise an exception is thrown.
    /// </summary>
    /// <param name="assembly">Assembly.</param>
    /// <param name="attributeType">Type of attribute.</param>
    /// <returns>Attribute. null if not present.</returns>
    /// -----------------------------------------------------------------------
    public static Attribute GetAttribute( Assembly assembly, Type attributeType )
    {
      // Preconditions
      XHArgChecking.VerifyNotNulls( assembly, attributeType );
      // Rejects a type that does not derive from Attribute before the array cast below, which
      // would otherwise fail.
      XHArgChecking.VerifyTypeOf<Attribute>( attributeType );

      // Inherited attributes are excluded; only attributes applied directly to this assembly
      // count.
      Attribute[] attribs = ( Attribute[] )assembly.GetCustomAttributes( attributeType, false );
      // Zero matches give null, one gives the attribute, and two or more throw, so callers never
      // get an arbitrary pick among duplicates.
      switch( attribs.Length )
      {
      case 0:
        return null; // Not present
      case 1:
        return attribs[ 0 ];
      default:
        throw XHOpFailedExceptionCreator.Create(
            "Multiple attribute of type \"{0}\" on assembly \"{1}\".",
            attributeType, assembly.GetName().Name );
      }
    } // GetAttribute

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns an attribute of the given type marked on calling assembly. Only
    /// one such attribute can be marked otherwise an exception is thrown.
    /// </summary>
    /// <typeparam name="TAttribute">Type of attribute.</typeparam>
    /// <returns>Attribute. null if not present.</returns>
    /// -----------------------------------------------------------------------
    public static TAttribute GetAttribute<TAttribute>()
      where TAttribute : Attribute
    {
      return GetAttribute<TAttribute>( Assembly.GetCallingAssembly() );
    } // GetAttribute

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns an attribute of the given type marked on given assembly. Only
    /// one such attribute can be marked otherwise an exception is thrown.
    /// </summary>
    /// <typeparam name="TAttribute">Type of attribute.</typeparam>
    /// <param name="assembly">Assembly.</param>
    /// <returns>Attribute. null if not present.</returns>
    /// -----------------------------------------------------------------------
    public static TAttribute GetAttribute<TAttribute>( Assembly assembly )
      where TAttribute : Attribute
    {
      // The cast works because the non-generic overload returns either null or an instance of
      // exactly this attribute type.
      return ( TAttribute )GetAttribute( assembly, typeof( TAttribute ) );
    } // GetAttribute

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns true if the calling assembly is marked with the given attribute.
    /// </summary>
    /// <param name="attributeType">Type of attribute.</param>
    /// <returns>True if calling assembly is marked with attribute.</returns>
    /// -----------------------------------------------------------------------
    public static bool IsMarkedWithAttribute( Type attributeType )
    {
      return IsMarkedWithAttribute( Assembly.GetCallingAssembly(), attributeType );
    } // IsMarkedWithAttribute

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns true if the given assembly is marked with the given attribute.
    /// </summary>
    /// <param name="assembly">The assembly.</param>
    /// <param name="attributeType">Type of attribute.</param>
    /// <returns>True if assembly is marked with attribute.</returns>
    /// -----------------------------------------------------------------------
    public static bool IsMarkedWithAttribute( Assembly assembly, Type attributeType )
    {
      // Presence check built on GetAttribute, so duplicate attributes throw here instead of
      // returning true.
      return GetAttribute( assembly, attributeType ) != null;
    } // IsMarkedWithAttribute

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns loaded assembly with the given simple name from domain.
    /// </summary>
    /// <param name="simpleName">Name.</param>
    /// <returns>Loaded assembly, null if not present.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetLoadedAssembly( [XHOptional] string simpleName )
    {
      // Only assemblies already loaded into the current domain are searched; nothing is loaded,
      // and the first case-insensitive name match wins.
      foreach( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies() )
      {
        // The simple name is compared without regard to version, culture or key, so any loaded
        // version with that name is returned.
        if( XHString.Equals( assembly.GetName().Name, simpleName, true ) )
        { // Found it
          return assembly;
        }
      }
      return null; // Not found
    } // GetLoadedAssembly

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns assembly with the given simple name from domain or loads it.
    /// </summary>
    /// <param name="simpleName">Name.</param>
    /// <param name="loadName">Name used to load the assembly.</param>
    /// <returns>Assembly.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetOrLoadAssembly( string simpleName, AssemblyName loadName )
    {
      // Preconditions
      XHArgChecking.VerifyNotNulls( simpleName, loadName );

      // Try to get already loaded assembly
      Assembly assembly = GetLoadedAssembly( simpleName );
      // A loaded assembly with the simple name is returned as is, even when its version differs
      // from the one loadName asks for.
      if( assembly != null )
      { // Found it
        return assembly;
      }

      // Load and return
      return Assembly.Load( loadName );
    } // GetOrLoadAssembly

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns assembly with the given simple name from domain or loads it.
    /// </summary>
    /// <param name="simpleName">Name.</param>
    /// <param name="loadName">Name used to load the assembly.</param>
    /// <returns>Assembly.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetOrLoadAssembly( string simpleName, string loadName )
    {
      // Preconditions
      XHArgChecking.VerifyNotNulls( simpleName, loadName );

      // Try to get already loaded assembly
      Assembly assembly = GetLoadedAssembly( simpleName );
      // As in the AssemblyName overload, a loaded assembly takes priority over loadName.
      if( assembly != null )
      { // Found it
        return assembly;
      }

      // Load and return
      return Assembly.Load( new AssemblyName( loadName ) );
    } // GetOrLoadAssembly

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns assembly with the given simple name from domain or loads it.
    /// </summary>
    /// <param name="simpleName">Name.</param>
    /// <param name="loadNameFmt">Format string. Not null.</param>
    /// <param name="parameters">Arguments. Not null.</param>
    /// <returns>Assembly.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetOrLoadAssembly(
        string simpleName, string loadNameFmt, params object[] parameters )
    {
      // Preconditions
      XHArgChecking.VerifyNotNulls( simpleName, loadNameFmt, parameters );

      // Load and return
      return GetOrLoadAssembly( simpleName, string.Format( loadNameFmt, parameters ) );
    } // GetOrLoadAssembly

    static XHAssembly()
    {
      // Static constructor touches the library's core access point before any member of this class
      // is used.
      LorvoZo_Core.Access();
    } // XHAssembly

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns the name of the calling assembly.
    /// </summary>
    /// <returns>Assembly name.</returns>
    /// -----------------------------------------------------------------------
    public static AssemblyName GetCallingAssemblyName()
    {
      return Assembly.GetCallingAssembly().GetName();
    } // GetCallingAssemblyName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns the simple name of the calling assembly.
    /// </summary>
    /// <returns>Simple name.</returns>
    /// -----------------------------------------------------------------------
    public static string GetCallingAssemblySimpleName()
    {
      return Assembly.GetCallingAssembly().GetName().Name;
    } // GetCallingAssemblySimpleName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns the code base of the calling assembly.
    /// </summary>
    /// <returns>Code base.</returns>
    /// -----------------------------------------------------------------------
    public static string GetCallingAssemblyCodeBase()
    {
      return Assembly.GetCallingAssembly().GetName().CodeBase;
    } // GetCallingAssemblyCodeBase

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns the file name taken from the code base of the calling assembly.
    /// </summary>
    /// <returns>Module file name.</returns>
    /// -----------------------------------------------------------------------
    public static string GetCallingAssemblyModuleName()
    {
      // CodeBase is a URI string, not a plain file path.
      string codeBase = Assembly.GetCallingAssembly().GetName().CodeBase;
      // A blank code base is turned into an exception rather than passed to Path.GetFileName.
      if( XHString.IsBlank( codeBase ) )
      { // No code base
        throw new XHOperationFailedException();
      }
      return Path.GetFileName( codeBase );
    } // GetCallingAssemblyModuleName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns true if the calling assembly is the entry assembly.
    /// </summary>
    /// <returns>True if entry assembly.</returns>
    /// -----------------------------------------------------------------------
    public static bool IsEntryAssembly()
    {
      return IsEntryAssembly( Assembly.GetCallingAssembly() );
    } // IsEntryAssembly

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns true if the given assembly is the entry assembly.
    /// </summary>
    /// <param name="assembly">The assembly.</param>
    /// <returns>True if entry assembly.</returns>
    /// -----------------------------------------------------------------------
    public static bool IsEntryAssembly( Assembly assembly )
    {
      // Preconditions
      XHArgChecking.VerifyNotNull( assembly );

      // GetEntryAssembly is null when there is no managed entry point, and then nothing counts as
      // the entry assembly.
      Assembly entryAssembly = Assembly.GetEntryAssembly();
      // Full names are compared, so a different version of the entry assembly under the same
      // simple name does not match.
      return entryAssembly != null && assembly.FullName == entryAssembly.FullName;
    } // IsEntryAssembly

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns loaded assembly with the given full or simple name. Throws if
    /// not loaded.
    /// </summary>
    /// <param name="fullOrPartialName">Full or simple name.</param>
    /// <returns>Assembly.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly AssemblyByName( string fullOrPartialName )
    {
      return GetByName( fullOrPartialName, true );
    } // AssemblyByName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns loaded assembly with the given full or simple name.
    /// </summary>
    /// <param name="fullOrPartialName">Full or simple name.</param>
    /// <returns>Assembly, null if not loaded.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetByName( string fullOrPartialName )
    {
      return GetByName( fullOrPartialName, false );
    } // GetByName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns loaded assembly with the given full or simple name.
    /// </summary>
    /// <param name="fullOrPartialName">Full or simple name.</param>
    /// <param name="throwOnFailure">True to throw if not loaded.</param>
    /// <returns>Assembly, null if not loaded and not throwing.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetByName( string fullOrPartialName, bool throwOnFailure )
    {
      // Preconditions
      XHStringArgChecking.VerifyNotNullOrEmpty( fullOrPartialName );

      // Each loaded assembly is tested against both its full name and its simple name, ignoring
      // case; the first hit in domain order is returned.
      foreach( Assembly assembly in AppDomain.CurrentDomain.GetAssemblies() )
      {
        AssemblyName name = assembly.GetName();
        if( XHString.Equals( name.FullName, fullOrPartialName, true ) ||
            XHString.Equals( name.Name, fullOrPartialName, true ) )
        { // Found it
          return assembly;
        }
      }

      // Not found
      if( throwOnFailure )
      {
        // Reached only when no loaded assembly matched; with throwOnFailure false the caller gets
        // null instead.
        throw XHElementNotFoundExceptionCreator.Create(
            "Assembly \"{0}\" has not been loaded into domain.", fullOrPartialName );
      }
      return null;
    } // GetByName

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns assembly with the given simple name from domain or loads it
    /// for the current processor architecture.
    /// </summary>
    /// <param name="simpleName">Name.</param>
    /// <param name="loadName">Name used to load the assembly.</param>
    /// <returns>Assembly.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetOrLoadAssemblyWithArchitecture( string simpleName, string loadName )
    {
      // A null architecture makes the main overload fall back to XHPlatform.ProcessorArchitecture.
      return GetOrLoadAssemblyWithArchitecture( default( ProcessorArchitecture? ), simpleName, loadName );
    } // GetOrLoadAssemblyWithArchitecture

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns assembly with the given simple name from domain or loads it
    /// for the current processor architecture.
    /// </summary>
    /// <param name="simpleName">Name.</param>
    /// <param name="loadNameFmt">Format string. Not null.</param>
    /// <param name="parameters">Arguments. Not null.</param>
    /// <returns>Assembly.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetOrLoadAssemblyWithArchitecture(
        string simpleName, string loadNameFmt, params object[] parameters )
    {
      // Preconditions
      XHArgChecking.VerifyNotNulls( simpleName, loadNameFmt, parameters );

      return GetOrLoadAssemblyWithArchitecture(
          default( ProcessorArchitecture? ), simpleName, loadNameFmt, parameters );
    } // GetOrLoadAssemblyWithArchitecture

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns assembly with the given simple name from domain or loads it
    /// for the given processor architecture.
    /// </summary>
    /// <param name="processorArchitecture">Architecture. null for current platform.</param>
    /// <param name="simpleName">Name.</param>
    /// <param name="loadName">Name used to load the assembly.</param>
    /// <returns>Assembly.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetOrLoadAssemblyWithArchitecture(
        ProcessorArchitecture? processorArchitecture, string simpleName, string loadName )
    {
      // Preconditions
      XHArgChecking.VerifyNotNulls( simpleName, loadName );

      // Try to get already loaded assembly
      Assembly assembly = GetLoadedAssembly( simpleName );
      if( assembly != null )
      { // Found it
        return assembly;
      }

      // Load with architecture and return
      AssemblyName assemblyName = new AssemblyName( loadName );
      // An explicit architecture wins; null falls back to the platform's architecture, and it
      // overrides any architecture written in loadName.
      assemblyName.ProcessorArchitecture = processorArchitecture ?? XHPlatform.ProcessorArchitecture;
      return Assembly.Load( assemblyName );
    } // GetOrLoadAssemblyWithArchitecture

    // -----------------------------------------------------------------------
    /// <summary>
    /// Returns assembly with the given simple name from domain or loads it
    /// for the given processor architecture.
    /// </summary>
    /// <param name="processorArchitecture">Architecture. null for current platform.</param>
    /// <param name="simpleName">Name.</param>
    /// <param name="loadNameFmt">Format string. Not null.</param>
    /// <param name="parameters">Arguments. Not null.</param>
    /// <returns>Assembly.</returns>
    /// -----------------------------------------------------------------------
    public static Assembly GetOrLoadAssemblyWithArchitecture(
        ProcessorArchitecture? processorArchitecture, string simpleName,
        string loadNameFmt, params object[] parameters )
    {
      // Preconditions
      XHArgChecking.VerifyNotNulls( simpleName, loadNameFmt, parameters );

      // The format string is expanded only here, so a malformed format throws FormatException
      // before any domain lookup.
      return GetOrLoadAssemblyWithArchitecture(
          processorArchitecture, simpleName, string.Format( loadNameFmt, parameters ) );
    } // GetOrLoadAssemblyWithArchitecture
  } // class XHAssembly
} // namespace LorvoZo
