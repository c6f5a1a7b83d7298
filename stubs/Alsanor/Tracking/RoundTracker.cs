// Stands in for the Alsanor tracking SDK's round tracking (Alsanor.Tracking.RoundTracker): round start and end calls with round totals kept in the save folder.
using System;
using System.Collections.Generic;
using System.IO;
using Alsanor.Tracking.Constants;

namespace Alsanor.Tracking
{
    public class RoundTracker
    {
        public enum RoundOutcome
        {
            Won,
            Lost,
            Aborted
        }

        private const string FILE_NAME = "alsanor_tracking_rounds.json";

        private string _filePath;
        private SavedRounds _totals = new SavedRounds();
        private DateTime _roundStart;

        public string roundId { get; private set; }
        public string levelName { get; private set; }

        public void StartLifecycle(string persistentDataPath)
        {
            _filePath = Path.Combine(persistentDataPath, FILE_NAME);
            _totals = File.Exists(_filePath)
                ? LitJSON.JsonMapper.ToObject<SavedRounds>(File.ReadAllText(_filePath))
                : new SavedRounds();
        }

        public void TrackStartOfRound(string roundId, string levelName, Dictionary<string, object> data)
        {
            this.roundId = roundId;
            this.levelName = levelName;
            _roundStart = DateTime.UtcNow;
            _totals.played++;
            Save();
            var parameters = data == null ? new Dictionary<string, object>() : new Dictionary<string, object>(data);
            AddRoundParameters(parameters);
            Tracking.Track(CallId.ROUND_START, parameters);
        }

        public void TrackEndOfRound(string roundId, string levelName, int score, RoundOutcome outcome, Dictionary<string, object> data)
        {
            this.roundId = roundId;
            this.levelName = levelName;
            if (outcome == RoundOutcome.Won)
            {
                _totals.won++;
            }
            else if (outcome == RoundOutcome.Lost)
            {
                _totals.lost++;
            }
            Save();
            var parameters = data == null ? new Dictionary<string, object>() : new Dictionary<string, object>(data);
            AddRoundParameters(parameters);
            parameters["score"] = score;
            parameters["outcome"] = outcome.ToString();
            parameters["duration"] = (int) DateTime.UtcNow.Subtract(_roundStart).TotalSeconds;
            Tracking.Track(CallId.ROUND_END, parameters);
        }

        private void AddRoundParameters(Dictionary<string, object> parameters)
        {
            parameters["round_id"] = roundId;
            parameters["level_name"] = levelName;
            parameters["rounds_played"] = _totals.played;
            parameters["rounds_won"] = _totals.won;
            parameters["rounds_lost"] = _totals.lost;
        }

        private void Save()
        {
            if (_filePath == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
            File.WriteAllText(_filePath, LitJSON.JsonMapper.ToJson(_totals));
        }

        private class SavedRounds
        {
            public int played;
            public int won;
            public int lost;
        }
    }
}
