using System;


namespace LorvoZo
{
  /* -------------------------------------------------------------------------------------------------------------------- */


  // Делегат для выполнения операции с несколькими аргументами.
  public delegate void XHMultiargDelegate(Object[] args);


  // Делегат для вычисления значения с несколькими аргументами.
  public delegate Object XHMultiargDelegateWithResult(Object[] args);


  // Делегат для вычисления значения с одним аргументом.
  public delegate Object XHSingleArgumentDelegateWithResult(Object arg);
}
