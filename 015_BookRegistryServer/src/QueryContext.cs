/*
 * Holds query settings per call chain; so far that is only the language. Assign pushes a context
 * onto a list and stores a snapshot array under CallChain.Current. Current takes that entry once
 * and then returns the cached instance.
 */
using CommonHelpers;
using System.Collections.Generic;
using System.IO;



namespace BookRegistry.Server
  {
  partial class QueryContext
    {
    public string Language {get; set;}

    [HAsyncStatic]
    public static QueryContext Current => Get();



    static QueryContext Get()
      {
      if (_CurrentInstance == null)
        {
        // Exactly one assigned context must exist for the current call chain; none, or more than
        // one, throws InvalidDataException. After the first read the map entry is removed.
        var ContextArray = (_InstancesByCallChain.NN().TryGetValue (CallChain.Current) ?? throw new InvalidDataException ("QueryContext.Current"));

        if (ContextArray.Length != 1)
          throw new InvalidDataException ("QueryContext.Current");

        _CurrentInstance = ContextArray [0];

        _InstancesByCallChain.Remove (CallChain.Current);
        }

      return _CurrentInstance;
      }



    public static void Assign (QueryContext value)
      {
      // The newest context goes to the front and the whole list is copied into the map, so two
      // Assign calls in one chain leave a two-entry snapshot that Get rejects.
      _AssignedInstances.NN().Insert (0, value.NN());

      _InstancesByCallChain [CallChain.Current] = _AssignedInstances.ToArray();
      }



    /// <summary>
    /// Sets the cache and both collections to null, so Assign and the uncached Get throw from NN
    /// until the collections are set again.
    /// </summary>
    public static void Reset()
      {
      _CurrentInstance = null;
      _AssignedInstances = null;
      _InstancesByCallChain = null;
      }



    public static string GetLanguage() => Current.Language;
    public static string DBLanguageOrDefault() => Current.Language;
    }
  }
