/*
 * Session record for a logged-in user, plus a keyed store of cloneable model snapshots. The
 * indexer and TryGetValue share one dictionary: reads return null for absent keys, and writes
 * remove or replace the entry depending on nullHandler. App uses keys such as
 * "HomePageModel_SpecialParameters".
 */
using System;
using System.Collections.Concurrent;
using CommonHelpers;
using Microsoft.AspNetCore.Http;
using MyFlat.DB;

namespace MyFlat
{
   internal partial class SessionData
   {
      #region Fields
      
      public Guid Id { get; private set; }

      public Guid ControlId { get; private set; }
      
      public string UserName { get; private set; }
      
      public Guid AccountId { get; private set; }
      
      public long AccountCode { get; private set; }
      
      public DateTime LastRequestTime { get; private set; }
      
      public string LoginName { get; private set; }

      public DateTime LoginTime { get; private set; }

      public DateTime RegistrationDate { get; private set; }

      public bool IsAdministrator { get; private set; }

      public string UserInitials { get; private set; }

      public AuthorizationInfo AuthorizationInfo { get; private set; }
      
      public AccountInfo_Item AccountProps { get; private set; }      
      #endregion
      
      #region Complex props

      public ICloneable this[object key]
      {
         get
         {
            // An absent key yields null instead of throwing.
            this.TryGetValue(key, out var value);
            return value;
         }
         set
         {
            // Null keys are rejected on writes, and on reads through TryGetValue.
            if (key == null) throw new ArgumentNullException(nameof(key));

            if (nullHandler(value))
            {
               dictionary.TryRemove(key, out _);
            }
            else
            {
               dictionary[key] = value;
            }
         }
      }
      #endregion
      
      #region Methods
      
         public ICloneable GetValueOrDefault(object key)
         {
            this.TryGetValue(key, out var value);
            return value;
         }
         
         public bool TryGetValue(object key, out ICloneable value)
         {
            if (key == null) throw new ArgumentNullException(nameof(key));

            // Reads are taken under a lock on the dictionary.
            lock (dictionary)
            {
               return dictionary.TryGetValue(key, out value);
            }
         }

         public void ClearDictionary()
         {
            // Removes every stored model, whatever its key.
            dictionary.Clear();
         }
      #endregion
   }
}
