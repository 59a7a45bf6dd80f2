/*
 * Two StringBuilder helpers for the last character. LastChar reads it and throws
 * InvalidOperationException on an empty builder. RemoveLastChar shortens Length by one, and on an
 * empty builder returns false instead of throwing.
 */
using System;
using System.Text;

namespace LorvoZo
{

public static class XHStringBuilder
{

#region Constructors

static XHStringBuilder()
{
LorvoZo_Core.Access();
} // XHStringBuilder() static constructor

#endregion

#region Methods

// 07-08-2012
public static char LastChar( StringBuilder sb )
{
XHArgChecking.VerifyNotNull( sb );

if( sb.Length == 0 ) throw new InvalidOperationException( "Attempt to extract last character from empty string builder." );

return sb[sb.Length - 1];
} // LastChar() method


// 07-08-2012
public static bool RemoveLastChar( StringBuilder sb )
{
XHArgChecking.VerifyNotNull( sb );

if( sb.Length == 0 ) return false;

sb.Length = sb.Length - 1;
return true;
} // RemoveLastChar() method

#endregion

} // XHStringBuilder class

} // LorvoZo namespace
