/*
 * Scopes a temporary HAssertion.UseExceptionsContext value: the constructor remembers the current
 * value and applies the new one, and disposal puts the remembered value back. Nested instances
 * restore correctly only when disposed in reverse order of creation, as using blocks do.
 */
using System.Runtime.CompilerServices;

namespace CommonHelpers
{
//=============================================================================================

[ HSyncOnlyDisposable ]
public class HAssertExceptionsUsageCtx: HDisposable
{
 public bool?  PreviousValue                     { get { return _PreviousValue_; } }

 public HAssertExceptionsUsageCtx( bool?  useExceptionsContext )
 {
  _PreviousValue_ = HAssertion.UseExceptionsContext;
  HAssertion.SetUseExceptionsContext( useExceptionsContext );
  ValidateDisposable();
 }

 protected override void OnDispose( bool synchronous )
 { HAssertion.SetUseExceptionsContext( _PreviousValue_ ); }

 private bool? _PreviousValue_;

}; // end of public class HAssertExceptionsUsageCtx

//=============================================================================================

}; // end of namespace CommonHelpers
