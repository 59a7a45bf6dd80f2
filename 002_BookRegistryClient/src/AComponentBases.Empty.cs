/*
 * Declares two empty abstract bases for the client's layouts and components, each deriving from
 * its TELRENEX counterpart.
 */
namespace BookRegistry.Client
   { using System;
     using Microsoft.AspNetCore.Components.Rendering;
     using TELRENEX;

   public abstract class ALayoutComponent : TELRENEX.ULayoutComponentBase
      { } // ALayoutComponent

   public abstract class AComponent : TELRENEX.UComponentBase
      { } // AComponent
}
