/*
 * Looks up localized strings for property getters in a separate resource assembly. The static
 * constructor loads that assembly at the core's version and keeps a ResourceManager, or none when
 * the file is absent. TryGetString maps the getter to a resource key through DoTryGetString and
 * returns null on any problem, so the caller falls back to its in-code text. A thread-static flag
 * set around the call decides whether the private DetailedPrintError wrappers forward to HDebug.
 */
using System;
using System.Resources;                 // for class ResourceManager
using System.Reflection;                // for class MethodBase

namespace CommonHelpers
{
	//##################################################################################################

	public static
	class HCommonHlpResources
	{
		public
		static
		ResourceManager ResourceManager
		{
			get { return _ResourceManager_; }
		}

		//
		// implementation
		//

		private
		static
		readonly ResourceManager _ResourceManager_;

		//
		//##########################################################################################

		// 'true' while thread is executing from within the 'HCommonHlpResources.TryGetString' method
		[ThreadStatic] private static bool _IsInTryGetString_;

		public static
		string TryGetString( MethodBase getMethod )
		{
			// Marks the current thread for the whole lookup; the finally block clears the mark
			// even when DoTryGetString throws.
			_IsInTryGetString_ = true;

			try
			{
				return DoTryGetString( getMethod );
			}
			catch( Exception ex )
			{
				try
				{
					DetailedPrintError(
						string.Format( "CommonHelpers string resource access ( \"{0}\" )", getMethod ),
							ex.ToString() );
				}
				catch{}

				return null;
			}
			finally
			{
				_IsInTryGetString_ = false;
			}
		}

		//
		//##########################################################################################

		static HCommonHlpResources()
		{
			CommonHelpers_Core.Access();

			Assembly assembly;
			try
			{
				assembly = Assembly.Load( string.Format( "CommonHelpers.Resources, Version={0}, Culture=neutral, PublicKeyToken={1}",
					CommonHelpers_Info.Version, "1fa2f5a4f1a747ec"
				) );
			}
			catch( Exception ex )
			{
				// Only a missing resource assembly is tolerated, leaving ResourceManager null so
				// every lookup returns null; other load errors escape the static constructor and
				// surface as a TypeInitializationException on first use.
				if( ex is System.IO.FileNotFoundException ) return;
				throw;
			}

			_ResourceManager_ = new ResourceManager( "CommonHelpers.Resources", assembly );
		}

		// invokes the static constructor
		private static
		void Access()
		{
		}

		private static
		string DoTryGetString( MethodBase getMethod )
		{
			HArgChecking.VerifyNotNull( getMethod );

			// Returns null without a lookup when no resource assembly was found or
			// HLanguage.IsInCodeSupported reports true.
			if((
				ResourceManager      == null ||
				HLanguage.IsInCodeSupported
			))
				return null;

			string typeName = getMethod.DeclaringType.ToString();

			// extract CommonHelpers resource class name
			int dotIndex = typeName.IndexOf('.');
			// The declaring type must sit in the CommonHelpers namespace. For the getter in
			// HPath.Verbose, Type.ToString gives 'CommonHelpers.HPath+Verbose' and the first dot
			// is at 13. The key then becomes 'HPath+Verbose:' followed by the name
			// HPropertyInfo.ExtractNameByGetMethod returns.
			if(!(
				HOps.IsExBetween( dotIndex, 0, typeName.Length-1 ) &&
				typeName.Substring( 0, dotIndex ) == "CommonHelpers"
			))
			{
				// logging abnormal situation
				DetailedPrintError( "CommonHelpers string resource access", "Incorrect type name for the resource: \"{0}\".", typeName );

				return null;
			}

			// concatenate CommonHelpers resource class name with resource name
			string resourceName = string.Format( "{0}:{1}",
				typeName.Substring( dotIndex+1 ),
				HPropertyInfo.ExtractNameByGetMethod( getMethod )
			);

			try
			{
				string result = ResourceManager.GetString( resourceName );
				// A missing key yields null rather than an exception.
				if( result == null ) DetailedPrintError( "CommonHelpers string resource extraction", "String name was not found: {0}.", resourceName );

				return result;
			}
			catch( Exception ex )
			{
				// logging abnormal situation
				DetailedPrintError(
					string.Format( "CommonHelpers string resource extraction ( \"{0}\" )", resourceName ),
					HException.ComposeChainedMessage( ex ) );

				return null;
			}
		}

		private
		static
		void DetailedPrintError( string caption, string details )
		{
			// exceptions due to detailed printing error in TryGetString is dangerous
			if( !_IsInTryGetString_ ) HDebug.DetailedPrintError( caption, details );
		}

		private
		static
		void DetailedPrintError( string caption, string detailsFmt, params object[] parameters )
		{
			// exceptions due to detailed printing error in TryGetString is dangerous
			if( !_IsInTryGetString_ ) HDebug.DetailedPrintError( caption, detailsFmt, parameters );
		}
	}

	//##################################################################################################

}
