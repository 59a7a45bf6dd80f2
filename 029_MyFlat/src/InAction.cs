/*
 * A disposable scope around a controller action. On construction it prints "[ControllerType]
 * method" to the standard console as an operation. On disposal it flushes the console's pending
 * new line, so the action's log entry is closed after its body.
 */
using CommonHelpers;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;


namespace MyFlat
{
  [HSyncOnlyDisposable]
  internal class InAction : HDisposable
  {
    static HConsole CON => HConsole.StdConIO;


    /// <summary>
    /// Only methods declared on ControllerBase or a type derived from it are accepted. The
    /// MethodBase's ToString supplies the printed signature.
    /// </summary>
    public InAction(MethodBase controllerTypeMethod)
    {
      var type = controllerTypeMethod.DeclaringType.NN();
      if (!type.IsTypeOf<ControllerBase>())
        throw new ArgumentException
                 ("Method declaring type is not \"ControllerBase\" or its descentent type.", nameof(controllerTypeMethod));
      PrintInMethod(type, controllerTypeMethod.ToString().NN());
      ValidateDisposable();
    }

    /// <summary>
    /// This constructor takes the name as given and does not check the controller's type.
    /// </summary>
    public InAction(ControllerBase controller, string methodNameOrSignature) 
    {
      PrintInMethod(controller.GetType(), methodNameOrSignature);
      ValidateDisposable();
    }

    /// <summary>
    /// The synchronous flag is ignored; both dispose paths flush the same way.
    /// </summary>
    protected override void OnDispose(bool synchronous) => CON.FlushPendingNewLine();

    static void PrintInMethod(Type type, string methodNameOrSignature) =>
                 CON.PrintOperation($"[{type.Name}] {methodNameOrSignature}");

  }
}
