/*
 * Per-request application state built around the ASP.NET Core session. At login it stores a
 * SessionData as JSON under SessionDataModelDesc, and later code reads or removes it. Model
 * snapshots live in the SessionData property's dictionary under keys built from the type name, so
 * SaveModel, RestoreModel and ResetModel for the same T all work on one entry.
 */
using System;
using System.Collections.Generic;
using MyFlat.DB;
using Microsoft.AspNetCore.Http;
using CommonHelpers;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc;

namespace MyFlat
{
   internal partial class App
   {
      public ControllerBase Controller { get; private set; }
      public ISession Session { get; private set; }

      public bool IsUserSessionOpen { get; private set; }

      public SessionData SessionData { get; private set; }

      [ 
         HOptionalValue 
      ]
         public InvalidOperationException SessionAccessError { get; private set; }


      public string LoginName { get; private set; }
      public long AccountCode { get; private set; }
      public string UserName { get; private set; }
      public DateTime LoginTime { get; private set; }
      public Guid UserSessionId { get; private set; }

      public void VerifyUserSessionOpen()
      {
         if (IsUserSessionOpen) return;
         // Each call throws the same shared exception instance, not a new one.
         throw UserSessionNotFoundException.Instance;
      }

      /// <summary>
      /// Each login gets a fresh session Guid, and the stored SessionData is replaced whole rather
      /// than updated.
      /// </summary>
      public void CreateUserSession(Guid accountId, long accountCode, AccountInfo_Item accountProps, AuthorizationInfo ai)
      {
         //All session artifacts should be refreshed to avoid multi-state app areas with erroneous access
         
         // security - IDs are new, that means there's no such session Id that has been sent to clients in the system
         var sessionData = new SessionData(
            Guid.NewGuid(),
            accountId, accountCode, accountProps, ai
         );

         Session.SetJson(SessionDataModelDesc, sessionData);
      }

      public SessionData GetSessionData()
      {
         return Session.GetJson<SessionData>(SessionDataModelDesc);
      }

      public void RemoveSessionData()
      {
         Session.Remove(SessionDataModelDesc);
         // The model snapshots in the SessionData dictionary are cleared along with the stored
         // session entry.
         ClearModels();
      }

      public void RemoveOldSessions()
      {
      }

      public T RestoreModel<T>() where T: class, ICloneable
      {
         // For T = HomePageModel the key is "HomePageModel_SpecialParameters". A missing entry
         // yields null; an entry of another type makes the cast throw InvalidCastException.
         return (T)SessionData[typeof(T).Name + "_SpecialParameters"];
      }

      public void SaveModel<T>(ICloneable model)
      {
         // A null model clears every saved model, not only the entry for T.
         if (model != null)
         {
            SessionData[$"{typeof(T).Name}_SpecialParameters"] = model;
            return;
         }

         SessionData.ClearDictionary();
      }

      public void ResetModel<T>()
      {
         // Assigning null goes through the SessionData indexer, which removes the entry when its
         // null handler accepts the value.
         SessionData[$"{typeof(T).Name}_SpecialParameters"] = null;
      }
      
      public void ClearModels()
      {
         SessionData.ClearDictionary();
      }
   }
}
