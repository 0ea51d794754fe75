/*
 * Sends player-tracking data to one HTTP endpoint, as form posts whose "Service" field names the
 * operation. The public static methods find the single persistent instance, cached by
 * TrackingInstance, and pass the call to its private method; with no instance they do nothing.
 * Calls must follow an order: UpdateUser's reply supplies the tracker ID that StartSession needs.
 * StartSession's reply supplies the session ID that heartbeats, screen views, events and
 * EndSession need, and it also starts the repeating heartbeat. An "IP-FILTER" reply to UpdateUser
 * or StartSession removes the component, which ends all further tracking.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Welsato {
    public class Tracking : MonoBehaviour {

        /// <summary>
        /// Every service call posts to this one endpoint; the operation is chosen by the Service
        /// form field, not by the path.
        /// </summary>
        private const string USER_TRACKING_API = "http://tracking.example/tracking/UserTracking.php";

        #region Serialized data
        [SerializeField]
        private string _GameName;
        [SerializeField]
        private string _GameVersion;
        /// <summary>
        /// Seconds without a successful heartbeat before _SessionHeartbeatCall drops the session
        /// and starts a new one.
        /// </summary>
        [SerializeField]
        private float _SessionTimeout;
        /// <summary>
        /// Seconds passed to InvokeRepeating as both the first delay and the repeat period of
        /// heartbeats.
        /// </summary>
        [SerializeField]
        private float _HeartbeatFrequency;
        [SerializeField]
        private bool _ShowDebugMessages;
        #endregion

        #region Field members
        /// <summary>
        /// Set from the StartSession reply; screen views, events, heartbeats and EndSession are
        /// skipped while it is empty.
        /// </summary>
        private string _SessionID;
        /// <summary>
        /// Set from the UpdateUser reply; StartSession and SetSessionData are skipped while it is
        /// empty.
        /// </summary>
        private string _UserTrackerID;
        /// <summary>
        /// Time of the session start or of the last heartbeat that came back without error.
        /// </summary>
        private DateTime _LastHeartbeat;
        #endregion

        #region Static data
        private static bool _AlreadyHasTracker = false;
        private static Tracking _Tracking;
        #endregion

        #region Codification
        /// <summary>
        /// Both callbacks run only when the reply held a ':' separated ID, never on a network error
        /// or an IP-FILTER reply.
        /// </summary>
        public delegate void OnUserUpdatedEventHandler();
        public delegate void OnSessionStartedEventHandler();
        #endregion

        #region Unity methods
        /// <summary>
        /// The first Tracking to wake survives scene loads; any Tracking that wakes later destroys
        /// its whole GameObject, so only one stays alive.
        /// </summary>
        private void Awake() {
            if(_AlreadyHasTracker) {
                Destroy(gameObject);
                return;
            }
            _AlreadyHasTracker = true;
            DontDestroyOnLoad(gameObject);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Adds the Service field to the caller's form, then yields until the WWW request finishes.
        /// It hands the finished request to the callback even when the request failed, so each
        /// callback must check result.error itself.
        /// </summary>
        private IEnumerator SendTrackingEvent(string Service, WWWForm Fields, OnSendTrackingEventDoneHandler OnSendTrackingEventDone) {
            Fields.AddField("Service", Service);
            WWW webCall = new WWW(USER_TRACKING_API, Fields);
            yield return webCall;
            if (OnSendTrackingEventDone != null) {
                OnSendTrackingEventDone(webCall);
            }
        }

        /// <summary>
        /// The async path gets its tracker ID from the reply. The sync path only logs the reply, so
        /// it never sets _UserTrackerID and never runs OnUserUpdatedEvent.
        /// </summary>
        private void _SendUpdateUser(string WelsatoUser, string PlayerName, OnUserUpdatedEventHandler OnUserUpdatedEvent = null, bool Async = true) {
            WWWForm Fields = new WWWForm();
            Fields.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
            Fields.AddField("UserName", PlayerName);
            Fields.AddField("OwUserID", WelsatoUser);

            if(Async) {
                CallApi("UpdateUser", Fields, delegate(WWW result) {
                    if(!string.IsNullOrEmpty(result.error))
                        return;
                    if(result.text == "IP-FILTER") {
                        DebugMessage("Ip is being filtered. Disable tracking.");
                        // Destroy(this) removes only this component, so TrackingInstance later
                        // finds no Tracking and every static call does nothing.
                        Destroy(this);
                        return;
                    }
                    DebugMessage("Response: " + result.text);
                    // A reply of "ID: 42" splits into "ID" and " 42", and the trimmed second part
                    // "42" becomes the ID. With "a:b:c" the ID would be "b", and a reply with no
                    // colon leaves the ID unchanged.
                    string[] dataSplitted = result.text.Split(new char[] { ':' });
                    if(dataSplitted.Length > 1) {
                        _UserTrackerID = dataSplitted[1].Trim();
                        if(OnUserUpdatedEvent != null)
                            OnUserUpdatedEvent();
                    }
                });
            } else {
                // This path skips SendTrackingEvent, so it adds the Service field itself and then
                // blocks the frame, polling isDone until the request finishes.
                Fields.AddField("Service", "UpdateUser");
                WWW webCall = new WWW(USER_TRACKING_API, Fields);
                while(!webCall.isDone)
                    ;
                DebugMessage("Response: " + webCall.text);
            }
        }

        private void _SendStartSessionEvent(OnSessionStartedEventHandler OnSessionStarted = null) {
            if(string.IsNullOrEmpty(_UserTrackerID)) {
                DebugMessage("Error! Tracker id not found.");
                return;
            }
            WWWForm Fields = new WWWForm();
            Fields.AddField("UserTrackerID", _UserTrackerID);
            Fields.AddField("GameName", _GameName);
            Fields.AddField("GameVersion", _GameVersion);
            Fields.AddField("DeviceInfo", SerializeDeviceInfo());
            CallApi("StartSession", Fields, delegate(WWW result) {
                if(!string.IsNullOrEmpty(result.error))
                    return;
                if(result.text == "IP-FILTER") {
                    Debug.LogWarning("Ip is being filtered. Disable tracking.");
                    Destroy(this);
                    return;
                }
                DebugMessage("Response: " + result.text);
                string[] dataSplitted = result.text.Split(new char[] { ':' });
                if(dataSplitted.Length > 1) {
                    _SessionID = dataSplitted[1].Trim();
                    _LastHeartbeat = DateTime.Now;
                    // Heartbeats start only after a session ID arrives. InvokeRepeating counts
                    // scaled game time, so the interval stretches while Time.timeScale is below 1.
                    InvokeRepeating("_SessionHeartbeatCall", _HeartbeatFrequency, _HeartbeatFrequency);
                    if(OnSessionStarted != null)
                        OnSessionStarted();
                }
            });
        }

        /// <summary>
        /// Session data is keyed by the tracker ID, not the session ID, so it can be sent before
        /// any session exists.
        /// </summary>
        private void _SendSessionDataUpdate(string SessionData) {
            if(string.IsNullOrEmpty(_UserTrackerID)) {
                DebugMessage("Error! Tracker id not found.");
                return;
            }
            WWWForm Fields = new WWWForm();
            Fields.AddField("UserTrackerID", _UserTrackerID);
            Fields.AddField("AdditionalData", SessionData);
            CallApi("SetSessionData", Fields, delegate(WWW result) {
                DebugMessage("Response: " + result.text);
            });
        }

        private void _SendEndSessionEvent(bool Async = true) {
            if(string.IsNullOrEmpty(_SessionID)) {
                DebugMessage("Error! Session ID is not set.");
                return;
            }
            WWWForm Fields = new WWWForm();
            Fields.AddField("SessionID", _SessionID);
            if(Async) {
                CallApi("EndSession", Fields, delegate(WWW result) {
                    DebugMessage("Response: " + result.text);
                });
            } else {
                // Like the sync UpdateUser path, this adds Service itself and blocks until the
                // request is done.
                Fields.AddField("Service", "EndSession");
                WWW webCall = new WWW(USER_TRACKING_API, Fields);
                while(!webCall.isDone)
                    ;
                DebugMessage("Response: " + webCall.text);
            }
        }

        /// <summary>
        /// For example, with a 60 s timeout and the last good heartbeat at t=0, a call at t=61 s
        /// cancels the repeat and requests a new session. A successful reply then resets
        /// _LastHeartbeat and starts the repeat again.
        /// </summary>
        private void _SessionHeartbeatCall() {
            if(DateTime.Now > _LastHeartbeat + TimeSpan.FromSeconds(_SessionTimeout)) {
                CancelInvoke("_SessionHeartbeatCall");
                SendStartSessionEvent();
                return;
            }
            if(string.IsNullOrEmpty(_SessionID)) {
                DebugMessage("Error! Session ID is not set.");
                return;
            }
            WWWForm Fields = new WWWForm();
            Fields.AddField("SessionID", _SessionID);
            CallApi("SessionHeartbeat", Fields, delegate(WWW result) {
                // Failed heartbeats leave _LastHeartbeat unchanged, so they count toward the
                // timeout.
                if(string.IsNullOrEmpty(result.error))
                    _LastHeartbeat = DateTime.Now;
            });
        }

        private void _SendScreenView(string ScreenName, string AdditionalInfo = null) {
            if(string.IsNullOrEmpty(_SessionID)) {
                DebugMessage("Error! Session ID is not set.");
                return;
            }
            WWWForm Fields = new WWWForm();
            Fields.AddField("SessionID", _SessionID);
            Fields.AddField("ScreenName", ScreenName);
            // A null AdditionalInfo is left out, but an empty string is still sent, unlike
            // _SendEvent, which leaves out both.
            if(AdditionalInfo != null)
                Fields.AddField("AdditionalInfo", AdditionalInfo);
            CallApi("SendScreenView", Fields, delegate(WWW result) {
                DebugMessage("Response: " + result.text);
            });
        }

        private void _SendEvent(string EventName, string AdditionalInfo = null) {
            if(string.IsNullOrEmpty(_SessionID)) {
                DebugMessage("Error! Session ID is not set.");
                return;
            }
            WWWForm Fields = new WWWForm();
            Fields.AddField("SessionID", _SessionID);
            Fields.AddField("EventName", EventName);
            if(!string.IsNullOrEmpty(AdditionalInfo))
                Fields.AddField("AdditionalInfo", AdditionalInfo);
            CallApi("SendEvent", Fields, delegate(WWW result) {
                DebugMessage("Response: " + result.text);
            });
        }
        #endregion

        #region Static methods
        /// <summary>
        /// Each static wrapper silently drops the call when no Tracking exists in the scene.
        /// </summary>
        public static void SendUpdateUser(string WelsatoUser, string PlayerName, OnUserUpdatedEventHandler OnUserUpdated = null, bool Async = true) {
            if(TrackingInstance != null)
                TrackingInstance._SendUpdateUser(WelsatoUser, PlayerName, OnUserUpdated, Async);
        }

        public static void SendStartSessionEvent(OnSessionStartedEventHandler OnSessionStarted = null) {
            if(TrackingInstance != null)
                TrackingInstance._SendStartSessionEvent(OnSessionStarted);
        }

        public static void SendSessionDataUpdate(string SessionData) {
            if(TrackingInstance != null)
                TrackingInstance._SendSessionDataUpdate(SessionData);
        }

        public static void SendEndSessionEvent(bool Async = true) {
            if(TrackingInstance != null)
                TrackingInstance._SendEndSessionEvent(Async);
        }

        public static void SendScreenView(string ScreenName, string AdditionalInfo = null) {
            if(TrackingInstance != null)
                TrackingInstance._SendScreenView(ScreenName, AdditionalInfo);
        }

        public static void SendEvent(string EventName, string AdditionalInfo = null) {
            if(TrackingInstance != null)
                TrackingInstance._SendEvent(EventName, AdditionalInfo);
        }

        #endregion


        /// <summary>
        /// Receives the completed request whether it succeeded or failed.
        /// </summary>
        delegate void OnSendTrackingEventDoneHandler(WWW Result);

        #region Helpers

        private void CallApi(string Service, WWWForm Fields, OnSendTrackingEventDoneHandler OnSendTrackingEventDone) {
            StartCoroutine(SendTrackingEvent(Service, Fields, OnSendTrackingEventDone));
        }

        /// <summary>
        /// Reads every public property of SystemInfo through reflection as a static value and joins
        /// the pairs as "name=value,name=value". The trailing comma is removed, so "a=1,b=2,"
        /// becomes "a=1,b=2", and with no properties the result is empty.
        /// </summary>
        private string SerializeDeviceInfo() {
            string output = string.Empty;
            var infos = typeof(SystemInfo).GetProperties();
            foreach(var info in infos) {
                output += info.Name + "=" + info.GetValue(null, null) + ",";
            }
            if(output.Length > 0)
                return output.Remove(output.Length - 1);
            return string.Empty;
        }

        private void DebugMessage(string Message) {
            if(_ShowDebugMessages)
                Debug.LogWarning(Message, this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Searches the scene only while the cache is empty or refers to a destroyed object, since
        /// Unity's null check treats destroyed objects as null.
        /// </summary>
        private static Tracking TrackingInstance {
            get {
                if(_Tracking == null)
                    _Tracking = FindObjectOfType<Tracking>();
                return _Tracking;
            }
        }
        #endregion
    }
}
