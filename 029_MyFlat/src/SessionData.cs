/*
 * Server-side state for one logged-in user: ids, account code, copies of the account and
 * authorization records, the last request time and a dictionary of saved page models keyed by
 * object. A single lock guards the last request time and the dictionary, because concurrent
 * requests share one instance through App's static dictionary. The login-related properties read
 * through AuthorizationInfo, so LoginTime is the moment that record was constructed.
 */
using System;
using System.Collections.Generic;
using CommonHelpers;
using MyFlat.DB;

namespace MyFlat {

    internal class SessionData {
        private readonly Object _SyncRoot_ = new Object();
        private readonly Dictionary<Object,ICloneable> _Dictionary_ = new Dictionary<Object,ICloneable>();

        private DateTime _LastRequestTime_;

        public Guid Id { get; private set; }
        /// <summary>
        /// Second random key, stored in the browser session; App accepts the session only when it
        /// matches this value.
        /// </summary>
        public Guid ControlId { get; private set; }
        public String UserName => LoginName;
        public Guid AccountId { get; private set; }
        public Int64 AccountCode { get; private set; }
        public DateTime LastRequestTime { get { lock(_SyncRoot_) return _LastRequestTime_; } }
        public String LoginName => AuthorizationInfo.LoginName;
        public DateTime LoginTime => AuthorizationInfo.LoginTime;
        public DateTime RegistrationDate => AuthorizationInfo.RegistrationDate;
        public Boolean IsAdministrator => AuthorizationInfo.IsAdministrator;
        public String UserInitials => AuthorizationInfo.UserInitials;
        public AuthorizationInfo AuthorizationInfo { get; private set; }
        public AccountInfo_Item AccountProps { get; private set; }

        internal void SetLastRequestTime(DateTime value) { lock(_SyncRoot_) _LastRequestTime_ = value; }

        public ICloneable this[Object key] {
            // The Dictionary indexer throws KeyNotFoundException for an absent key; use
            // GetValueOrDefault or TryGetValue to probe.
            get { lock(_SyncRoot_) return _Dictionary_[key]; }
            set { lock(_SyncRoot_) _Dictionary_[key] = NotNullInterpreter.NN(value); }
        }

        public SessionData(Guid accountId, Int64 accountCode, AccountInfo_Item accountProps, AuthorizationInfo ai, Guid controlId) {
            HArgChecking.VerifyNotNulls(ai,accountProps);
            Id = Guid.NewGuid();
            ControlId = controlId;
            AccountId = accountId;
            AccountCode = accountCode;
            // The records are duplicated, so later changes to the caller's objects do not alter
            // the session.
            AccountProps = accountProps.AccountInfo_Duplicate();
            AuthorizationInfo = ai.AuthorizationInfo_Duplicate();
            // The idle clock starts at login time, which was set when the AuthorizationInfo was
            // constructed.
            SetLastRequestTime(LoginTime);
        }

        public ICloneable GetValueOrDefault(Object key) {
            // Returns the stored reference itself, unlike TryGetValue, which hands back a clone.
            lock(_SyncRoot_) return _Dictionary_.GetValueOrDefault(key);
        }

        public Boolean TryGetValue(Object key, out ICloneable value) {
            lock(_SyncRoot_) {
                Boolean present = _Dictionary_.TryGetValue(key, out value);
                value = present ? (ICloneable)NotNullInterpreter.NN(value).Clone() : null; // return duplicate to prevent broken dependency
                return present;
            }
        }

        public void ClearDictionary() { lock(_SyncRoot_) _Dictionary_.Clear(); }
        
    }
}
