/*
 * Maps one successfully parsed MeasurementInput onto the shared MeasurementSettings.Parameters
 * list. Slot i of each array belongs to parameter i, and that slot is filled from the input value
 * at the parameter's 1-based channel number.
 */
using System;
using System.Collections.Generic;

using LorvoZo;

namespace MeasurementControl
{
 #region Measurement Record

 internal class MeasurementRecord
 {
  #region Interface

  public DateTime Time { get; private set; }
  public int ValueCount { get { return Values.Length; } }

  public string[] StringValues { get; private set; }
  public double?[] Values { get; private set; }
  public bool[] ErrorFlags { get; private set; }

  public List<MeasurementParameter> Parameters { get { return MeasurementSettings.Parameters; } }
  #endregion

  #region Construction

  public MeasurementRecord(MeasurementInput input)
  {
   XHArgChecking.VerifyNotNulls(input);
   // Requires parsed input with matching value and flag counts; the Values getter itself throws if
   // Parse did not succeed.
   if(input.Values==null || input.ErrorFlags==null || input.Values.Length!=input.ErrorFlags.Length) throw new ArgumentException();
   List<MeasurementParameter> parameters=MeasurementSettings.Parameters;
   int n=parameters.Count;
   Time=input.Time.Value;
   StringValues=new string[n];
   Values=new double?[n];
   ErrorFlags=new bool[n];
   for(int i=0;i<n;i++)
   {
    // ChannelNo throws for any parameter without an assigned channel, so every parameter in the
    // settings needs one.
    int c=parameters[i].ChannelNo;
    // Channel c reads input index c-1, e.g. channel 3 reads the third value. A channel beyond the
    // input leaves a null value, a null string and a false flag.
    if(c.IsBetween(1,input.ValueCount))
    {
     int k=c-1;
     StringValues[i]=input.StringValues[k];
     Values[i]=input.Values[k];
     ErrorFlags[i]=input.ErrorFlags[k];
    }
   }
  }

  #endregion // Construction

  #region Implementation

  public double? GetValue(MeasurementParameter parameter,out bool errorFlag)
  {
   XHArgChecking.VerifyNotNull(parameter);
   List<MeasurementParameter> parameters=MeasurementSettings.Parameters;
   // MeasurementParameter does not override Equals, so this finds the same instance by reference.
   // The index is valid only while the settings list keeps the order it had when this record was
   // built.
   int i=parameters.IndexOf(parameter);
   if(i<0) { errorFlag=false; return null; }
   errorFlag=ErrorFlags[i];
   return Values[i];
  }

  #endregion // Implementation
 }

 #endregion
}
