/*
 * Prints what the Test extension calls return for sample values, then the exception type and EM
 * text of two calls made to fail, and the EM text of a wrapped exception with and without a type
 * argument.
 */
using System;
using System.Reflection;
using Test;

string name = "bratalio";
nint handle = 0x1F;
int? count = 3;
object nothing = null;

Console.WriteLine("NN:     " + name.NN());
Console.WriteLine("NZ:     " + handle.NZ());
Console.WriteLine("V:      " + count.V());
Console.WriteLine("STR:    [" + nothing.STR(false) + "] [" + 2.5m.STR() + "]");
Console.WriteLine("TXT:    " + "one\r\ntwo".TXT().Length + " chars as given");
Console.WriteLine("TXT_N:  " + "one\r\ntwo\rthree".TXT_N().Replace("\n", "\\n"));
Console.WriteLine("TXT_E:  [" + ((string)null).TXT_E() + "]");
Console.WriteLine("FMT:    " + "{0} + {1} = {2}".FMT(2, 3, 2 + 3));

try { ((string)null).NN(); }
catch (Exception e) { Console.WriteLine("NN fail: " + e.GetType().Name + ": " + e.EM()); }

// count is set to null first, so V is called on a nullable that holds no value.
try { count = null; count.V(); }
catch (Exception e) { Console.WriteLine("V fail:  " + e.GetType().Name + ": " + e.EM()); }

var wrapped = new TargetInvocationException(new InvalidOperationException("inner failure"));
Console.WriteLine("EM:     " + wrapped.EM());
Console.WriteLine("EM(no packing): " + wrapped.EM(typeof(ArgumentException)).Replace(Environment.NewLine, " | "));
