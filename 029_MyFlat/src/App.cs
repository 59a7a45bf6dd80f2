/*
 * Wraps one request's ASP.NET Core session and ties it to a process-wide dictionary of SessionData
 * entries. The browser session holds two GUIDs as raw bytes: the session id and a control id. The
 * constructor accepts a session only when both match a live dictionary entry that has not expired,
 * and it refreshes that entry's last request time. CreateUserSession registers an entry and writes
 * both keys, RemoveSessionData drops them, and RemoveOldSessions sweeps out expired entries. The
 * model methods store page models in SessionData keyed by their type.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;

using CommonHelpers;
using DebugCodes;

namespace MyFlat {

    internal class App {
        /// <summary>
        /// The key names are new GUIDs each time the process starts, so session values written
        /// before a restart are never found again.
        /// </summary>
        private static readonly String _UserSessionIdKey_ = Guid.NewGuid().ToString();
        private static readonly String _UserSessionControlIdKey_ = Guid.NewGuid().ToString();
        private static readonly TimeSpan _UserSessionExpirationPeriod_ = new TimeSpan(1,0,0); // max duration of session
        private static readonly TimeSpan _MaxInterrequestPeriod_ = new TimeSpan(0,10,0);      // max interval between requests
        /// <summary>
        /// Static and shared by all requests; App instances live for one request and look entries
        /// up here by the id stored in the browser session.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid,SessionData> _SessionDataDictionary_ = new ConcurrentDictionary<Guid,SessionData>();

        private Guid _ExpiredUserSessionId_ = Guid.Empty;
        /// <summary>
        /// Set only in the constructor, when the stored ids match a live, unexpired entry; it stays
        /// null otherwise, and IsUserSessionOpen tests exactly that.
        /// </summary>
        private readonly SessionData _SessionData_;

        public ControllerBase Controller { get; private set; }

        public ISession Session => Controller.HttpContext.Session;

        public Boolean IsUserSessionOpen => GetSessionData()!=null;

        public SessionData SessionData {
            get {
                SessionData sd = GetSessionData();
                if(sd==null) throw SessionAccessError ?? new InvalidOperationException(HLocal.TEXT("User session data is not available.", "Данные пользовательского сеанса недоступны."));
                return sd;
            }
        }

        [HOptionalValue]
        public InvalidOperationException SessionAccessError {
            get {
                if(IsUserSessionOpen) return null;
                String expmsg = _ExpiredUserSessionId_ != Guid.Empty ? String.Format(HLocal.TEXT("User session has expired: \"{0}\".", "Пользовательский сеанс истёк: \"{0}\"."), _ExpiredUserSessionId_) : HLocal.TEXT("User session is not open.", "Вход пользователя не был произведён.");
                return new InvalidOperationException(expmsg);
            }
        }

        public String LoginName => SessionData.LoginName;
        public Int64 AccountCode => SessionData.AccountCode;
        public String UserName => SessionData.UserName;
        public DateTime LoginTime => SessionData.LoginTime;
        public Guid UserSessionId => SessionData.Id;


        public App(ControllerBase controller) {
            HArgChecking.VerifyNotNull(controller);
            Controller = controller;
            // new Guid(byte[]) needs exactly 16 bytes, which is what CreateUserSession writes with
            // ToByteArray.
            if(Session.TryGetValue(_UserSessionIdKey_,out Byte[] data)) {
                Guid sessionId = new Guid(data);
                // An id no longer in the dictionary (an expired session removed by another
                // request's RemoveOldSessions) reads as no open session.
                if(_SessionDataDictionary_.TryGetValue(sessionId, out SessionData sd) && Session.TryGetValue(_UserSessionControlIdKey_,out data) && sd.ControlId==new Guid(data)) {
                    // An expired entry is removed from the dictionary and from this browser
                    // session, so later requests also read as closed, and _SessionData_ stays null
                    // for this one.
                    if(IsUserSessionExpired(sd)) RemoveSessionData();
                    else {
                        // Refreshing here makes the 10-minute idle limit count from the latest
                        // request that found the session.
                        sd.SetLastRequestTime(DateTime.Now);
                        _SessionData_ = sd;
                    }
                }
            }
        }

        public void VerifyUserSessionOpen() {
            InvalidOperationException error = SessionAccessError;
            if(error!=null) throw error;
        }

        /// <summary>
        /// Does not set _SessionData_ on this instance, so the new session reads as open only from
        /// the next request on. The control id must also match on later requests, so the session id
        /// alone does not reopen a session.
        /// </summary>
        public void CreateUserSession(Guid accountId, Int64 accountCode, MyFlat.DB.AccountInfo_Item accountProps, AuthorizationInfo ai) {
            Guid controlId = Guid.NewGuid();
            SessionData newSessionData = new SessionData(accountId, accountCode, accountProps, ai, controlId);
            _SessionDataDictionary_[newSessionData.Id] = newSessionData;
            Session.Set(_UserSessionIdKey_, newSessionData.Id.ToByteArray());
            Session.Set(_UserSessionControlIdKey_, controlId.ToByteArray());
        }

        public SessionData GetSessionData() => _SessionData_;

        /// <summary>
        /// Clears both browser keys even when no id was stored. _SessionData_ is readonly and is
        /// left as it was, so this instance still reports an open session.
        /// </summary>
        public void RemoveSessionData() {
            if(Session.TryGetValue(_UserSessionIdKey_, out Byte[] data)) {
                Guid sessionId = new Guid(data);
                _SessionDataDictionary_.TryRemove(sessionId, out SessionData ignored);
            }
            Session.Remove(_UserSessionIdKey_);
            Session.Remove(_UserSessionControlIdKey_);
        }

        /// <summary>
        /// Keys are copied first and then checked one by one; an entry removed in the meantime
        /// fails TryGetValue and is skipped.
        /// </summary>
        public void RemoveOldSessions() {
            List<Guid> idList;
            lock(_SessionDataDictionary_) {
                idList = new List<Guid>(_SessionDataDictionary_.Keys);
            }
            foreach(Guid sessionKey in idList) {
                if(_SessionDataDictionary_.TryGetValue(sessionKey, out SessionData sd) && IsUserSessionExpired(sd)) {
                    _SessionDataDictionary_.TryRemove(sessionKey, out sd);
                }
            }
        }

        /// <summary>
        /// Returns the stored object itself, not a clone, or null when nothing was saved under T.
        /// The cast expects that a T was saved under T, since SaveModel accepts any ICloneable.
        /// </summary>
        public T RestoreModel<T>() where T : class, ICloneable => (T)SessionData.GetValueOrDefault(typeof(T));
        public void SaveModel<T>(ICloneable model) { HArgChecking.VerifyNotNull(model); SessionData[typeof(T)] = model; }
        public void ResetModel<T>() => SessionData[typeof(T)] = null;
        public void ClearModels() => SessionData.ClearDictionary();

        private static Boolean IsUserSessionExpired(SessionData sd) {
            DateTime now = DateTime.Now;
            // Example: a user logs in at 9:00 and last made a request at 9:55; a request at 10:03
            // is within the idle limit but past one hour, so the session expires. A request at
            // 9:30 after a last request at 9:15 expires on the 10-minute idle limit.
            return (now - sd.LoginTime > _UserSessionExpirationPeriod_) || (now - sd.LastRequestTime > _MaxInterrequestPeriod_);
        }
    }
}
