/*
 * Holds one device reading: the raw text line, its timestamp, and, after a successful Parse,
 * parallel arrays of numeric values, their cleaned strings and per-value error flags. Callers
 * Reset it, set RawInput, then call Parse. A failed parse sets ErrorMessage and leaves the arrays
 * null, so HasValues is false and the array getters throw. Duplicate takes a snapshot, so one
 * instance can be reused for each new reading.
 */
using System;
using LorvoZo;

namespace MeasurementControl
{
 #region Measurement Input

 internal class MeasurementInput
 {
  #region Interface

  public DateTime? Time { get; set; }

  public string RawInput { get; set; }

  public string ErrorMessage { get; set; }

  public bool HasError { get { return ErrorMessage!=null; } }

  public bool HasValues { get { return _Values_!=null; } }

  public bool HasErrorFlags { get { return _HasErrorFlags_; } }

  /// <summary>
  /// StringValues, Values, ErrorFlags and ValueCount all throw InvalidOperationException until a
  /// Parse has succeeded.
  /// </summary>
  public string[] StringValues  { get { if(_StringValues_==null) throw new InvalidOperationException(); return _StringValues_; } }

  public double[] Values  { get { if(_Values_==null) throw new InvalidOperationException(); return _Values_; } }

  public bool[] ErrorFlags  { get { if(_ErrorFlags_==null) throw new InvalidOperationException(); return _ErrorFlags_; } }

  public int ValueCount  { get { if(_Values_==null) throw new InvalidOperationException(); return _Values_.Length; } }

  public MeasurementInput Duplicate()
                       {
                        MeasurementInput instance=new MeasurementInput();
                        instance.Time=Time;
                        instance.ErrorMessage=ErrorMessage;
                        instance.RawInput=RawInput;
                        // String values are copied too, so StringValues on the duplicate matches this instance.
                        if(_StringValues_!=null) instance._StringValues_=(string[])_StringValues_.Clone();
                        // The copy gets its own arrays, so writes through one instance's array
                        // getters do not show in the other.
                        if(_Values_!=null) instance._Values_=(double[])_Values_.Clone();
                        if(_ErrorFlags_!=null) instance._ErrorFlags_=(bool[])_ErrorFlags_.Clone();
                        instance._HasErrorFlags_=_HasErrorFlags_;
                        return instance;
                       }

  public void Reset()
  {
   Time=DateTime.Now;
   ErrorMessage=null;
   RawInput=null;
   _Values_=null;
   _ErrorFlags_=null;
   _HasErrorFlags_=false;
  }

  public void Parse()
  {
   _StringValues_=null;
   _Values_=null;
   _ErrorFlags_=null;
   if(RawInput==null) throw new InvalidOperationException("Попытка разбора отсутствующего ввода с устройства.");
   // Values are separated by one or more spaces and empty entries are dropped, so a blank line
   // parses successfully with ValueCount 0.
   string[] regionsStr=RawInput.Trim().Split(new []{' '},StringSplitOptions.RemoveEmptyEntries);
   string[] stringValues=new string[regionsStr.Length];
   int n=regionsStr.Length;
   double[] values=new double[n];
   bool[] errorFlags=new bool[n];
   bool hasErrorFlag=false;
   for(int i=0;i<n;i++)
   {
    string regionStr=regionsStr[i];
    // A trailing '!' flags that value and is removed before parsing: "108.4!" gives 108.4 with
    // ErrorFlags[i] true. A lone "!" leaves an empty string for TryParseInvariant.
    if(regionStr.EndsWith("!"))
    {
     hasErrorFlag=errorFlags[i]=true;
     regionStr=regionStr.Length>1? regionStr.Substring(0,regionStr.Length-1): "";
    }
    decimal value;
    // The first token that fails stops the loop, and the local arrays are discarded, so no partial
    // result is ever stored.
    if(!regionStr.TryParseInvariant(out value)) { ErrorMessage="Ошибка разбора строки ввода с устройства."; return; }
    stringValues[i]=regionStr;
    values[i]=(double)value;
   }
   _StringValues_=stringValues;
   _Values_=values;
   _ErrorFlags_=errorFlags;
   _HasErrorFlags_=hasErrorFlag;
  }
  #endregion // Interface

  #region Implementation

  string[] _StringValues_;
  double[] _Values_;
  bool[] _ErrorFlags_;
  bool _HasErrorFlags_;
  #endregion // Implementation
 }

 #endregion
}
