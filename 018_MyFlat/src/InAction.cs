/*
 * Disposable scope registered around each API action; disposing it just runs the HDisposable base
 * behaviour.
 */
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using CommonHelpers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace MyFlat
{
   [
      HSyncOnlyDisposable
   ]
   internal class InAction: HDisposable
   {
      protected override void OnDispose(bool synchronous) => base.OnDispose(synchronous);
   }

}
