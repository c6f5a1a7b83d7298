// Stands in for the Alsanor tracking SDK's session tracking: counts sessions and play time in a file of the save folder and tracks session start and end.
using System.Collections.Generic;
using System.IO;
using Alsanor.Tracking.Constants;

namespace Alsanor.Tracking
{
    public class SessionTracker : ILifeCycleReceiver, ISessionTrackerData
    {
        private const string FILE_NAME = "alsanor_tracking_sessions.json";

        private readonly string _filePath;
        private float _unsavedPlaytime;
        private bool _isInSession;

        public int sessionCount { get; private set; }
        public int totalPlaytimeSeconds { get; private set; }

        public SessionTracker(string persistentDataPath)
        {
            _filePath = Path.Combine(persistentDataPath, FILE_NAME);
        }

        public void Awake()
        {
            if (File.Exists(_filePath))
            {
                var saved = LitJSON.JsonMapper.ToObject<SavedSessions>(File.ReadAllText(_filePath));
                sessionCount = saved.sessionCount;
                totalPlaytimeSeconds = saved.totalPlaytimeSeconds;
            }
        }

        public void Start()
        {
            StartSession();
        }

        public void Update(float deltaTime)
        {
            if (!_isInSession)
            {
                return;
            }
            _unsavedPlaytime += deltaTime;
            if (_unsavedPlaytime >= 1f)
            {
                totalPlaytimeSeconds += (int) _unsavedPlaytime;
                _unsavedPlaytime -= (int) _unsavedPlaytime;
            }
        }

        public void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                EndSession();
            }
            else
            {
                StartSession();
            }
        }

        private void StartSession()
        {
            if (_isInSession)
            {
                return;
            }
            _isInSession = true;
            sessionCount++;
            Save();
            var data = new Dictionary<string, object>();
            // The game's handler may hold the call back, e.g. before the application is ready.
            if (Tracking.onSessionStart == null || Tracking.onSessionStart(data))
            {
                Tracking.Track(CallId.SESSION_START, data);
            }
        }

        private void EndSession()
        {
            if (!_isInSession)
            {
                return;
            }
            _isInSession = false;
            Save();
            var data = new Dictionary<string, object>();
            if (Tracking.onSessionEnd != null)
            {
                Tracking.onSessionEnd(data);
            }
            Tracking.Track(CallId.SESSION_END, data);
        }

        private void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
            var saved = new SavedSessions { sessionCount = sessionCount, totalPlaytimeSeconds = totalPlaytimeSeconds };
            File.WriteAllText(_filePath, LitJSON.JsonMapper.ToJson(saved));
        }

        private class SavedSessions
        {
            public int sessionCount;
            public int totalPlaytimeSeconds;
        }
    }
}
