#nullable disable
#define ____ECHO_MODE
using CommonHelpers;
using System;
using static System.Console;
using SoundResources = ConsoleCalculator.Sounds;
using static ConsoleCalculator.CalculationOperation;
namespace ConsoleCalculator
  {internal static class Sounds
     {public static readonly HSound Startup =
                                    #if ____TRACE_MODE || ____ECHO_MODE
                                        Beep.Sound(392,0.1).Sound(698,0.1)
                                    #else
                                        null
                                    #endif
                                    ;
      public static readonly HSound Exit =
                                    #if ____TRACE_MODE || ____ECHO_MODE
                                        Beep.Sound(698,0.1).Sound(392,0.1)
                                    #else
                                        null
                                    #endif
                                    ;
      public static readonly HSound Back =
                                    #if ____TRACE_MODE
                                        Beep.Sound(523,0.1).Sound(108,0.1)
                                    #else
                                        null
                                    #endif
                                    ;
     }
   internal static partial class Program
     {public static void Run()
      { 
        Title = App.ConsoleWindowTitle.Replace("/","")+" - Your Calculator";

        #if ____ECHO_MODE
        {SoundResources.Startup?.Play(waitEnd: true);
         WriteLine(FirstLaunchMessage);
         Sounds.Back?.Play(waitEnd: true);
        }
        #endif
      }
     }
  }
