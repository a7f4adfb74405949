/*
 * Keeps the player's progress as JSON in a file under the persistent data path and caches it in
 * memory. Get and Set load lazily, and each Set saves the whole record, adding play time flushed
 * from the tracker. Passing a level records it, unlocks the next box once enough of the current
 * box is done, and moves the last-level pointer. Byte helpers export, replace or merge the record;
 * a merge unions the lists and keeps the set flags and the later hint.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Analytics;

namespace RayTrace.GUI
{
    public class PlayerState
    {
        public const string LocalPath = "playerState.dat";
        private Data _playerData;

        public TotalPlayedTimeTracker TotalTimeTracker = new TotalPlayedTimeTracker();

        public PlayerState()
        {
            Load();

            // load from zero state

            if (string.IsNullOrEmpty( GameCore.PlayerPrefsHelper.LastLevelId)) 
            {
                // A fresh player starts on the first level of the first group; First throws if no
                // group has levels.
                GameCore.PlayerPrefsHelper.LastLevelId = StaticLevelData.LevelGroups.SelectMany(g=>g.Levels).First().PathId;
            }
        }

        public StaticLevelData StaticLevelData
        {
            get { return ResourceManager.StaticLevelData; }
        }

        public void PassCurrentLevel()
        {
            // Passing the tutorial only sets a flag; no level or box progress is recorded.
            if (Level.Instance.IsTutorial)
            {
                GameCore.Instance.PlayerState.Set(s=>s.TutorialPassed = true);
                return;
            }

            string curLevelId = GameCore.Instance.LevelLoader.CurrentLevel.PathId;

            StaticLevelData.SearchData data = StaticLevelData.LevelData(curLevelId);

            // This is checked before the Set below, so it sees the unlock list as it was before
            // this pass.
            bool newBox = CheckNewBox(data);

            Set(d =>
            {
                // Each id is stored once, and the list stays sorted after an add.
                if(!d.LevelsDone.Contains(curLevelId))
                {
                    d.LevelsDone.Add(curLevelId);
                    d.LevelsDone.Sort();
                }

                if (newBox)
                    d.BoxesUnlocked.Add(data.NextBox.FolderNameId);
            });

            // When the next box is still locked, or no level follows, the player stays on the
            // current level.
            GameCore.PlayerPrefsHelper.LastLevelId = 
                data.NextLevelIsFromBoxThatIsLocked ? 
                    data.Cur.PathId : 
                    (data.NextLevel ?? data.Cur).PathId;

            // IndexOf gives -1 when NextBox is not in the list and 0 for the first group, so the
            // unlock popup and event fire only for a later box.
            int boxNumber = data.BoxNumber(data.NextBox);

            if (newBox && boxNumber > 0)
            {
                data.NextBox.OnOpen.Invoke();
                GameCore.Instance.GuiManager.BoxUnlocked.Show(data, boxNumber);
                Analytics.CustomEvent(AnalyticsHelper.BoxUnlocked, new System.Collections.Generic.Dictionary<string, object>
                {
                    { "number", boxNumber }
                });
            }
        }

        public bool CheckNewBox(StaticLevelData.SearchData data)
        {
            // True when at most one completion was still needed before this pass, unless the last
            // unlocked box is the current box and the next box is also listed. E.g. 20 needed with
            // 19 done gives a counter of 1 and unlocks.
            return data.NextBoxCounter <= 1 && !Get(d => d.BoxesUnlocked.LastOrDefault() == data.CurrentBox.FolderNameId && d.BoxesUnlocked.Contains(data.NextBox.FolderNameId));
        }

        /// <summary>
        /// Load returns at once while the cache is set, so the file is read only after ClearCache
        /// or on first use.
        /// </summary>
        public T Get<T>(Func<Data, T> getFunc)    // used in hint
        {
            Load();

            return getFunc.Invoke(_playerData);
        }

        public void Set(Action<Data> setAction)
        {
            if (_playerData == null)
                Load();

            setAction.Invoke(_playerData);
            // Every change is written to disk at once, so callers put related edits into one
            // action.
            SaveToDisk();
        }

        public void SaveToDisk()
        {
            // Adds the play time gathered since the last flush; ClearCache flushes without adding,
            // so that time is dropped.
            _playerData.TotalTimePlayed += TotalTimeTracker.Flush();

            using (StreamWriter stream = File.CreateText(Path))
            {
                string content = JsonUtility.ToJson(_playerData);
                stream.Write(content);
            }
        }

        public static string Path
        {
            get { return string.Format("{0}/{1}", Application.persistentDataPath, LocalPath); }
        }

        public static void ClearState()
        {
            // Nothing is cleared when the file is absent.
            if (!File.Exists(Path))
                return;

            File.Delete(Path);
            Debug.Log("Deleted " + Path);

            // Also wipes every PlayerPrefs key.
            PlayerPrefs.DeleteAll();

            GameCore.Instance.PlayerState.ClearCache();
            GameCore.Instance.PlayerState.Load();
        }

        public void ClearCache()
        {
            _playerData = null;
            TotalTimeTracker.Flush();
        }

        public void Load()
        {
            // Cached data wins. A missing file is first created with the first box unlocked and
            // the first level as the last level, then read back, so the cache comes from the file.
            if(_playerData != null)
                return;

            if(!File.Exists(Path))
            {
                var levelScene = StaticLevelData.LevelGroups.SelectMany(g=>g.Levels).First();
                _playerData = new Data();
                _playerData.BoxesUnlocked.Add(StaticLevelData.LevelGroups.First().FolderNameId);

                GameCore.PlayerPrefsHelper.LastLevelId = levelScene.PathId;

                SaveToDisk();
            }

            _playerData = Deserialize(Path);
        }

    
        public static Data Deserialize(string path)
        {
            if (!File.Exists(path))
                CreateNewFile();

            try
            {
                using (StreamReader stream = File.OpenText(path))
                {
                    string content = stream.ReadToEnd();
                    Data data = JsonUtility.FromJson<Data>(content);
                    return data;
                }
            }
            catch (Exception e)
            {
                Analytics.CustomEvent(AnalyticsHelper.Exception, new System.Collections.Generic.Dictionary<string, object>
                {
                    { "Deserialize PlayerState", e.Message }
                });
                // An unreadable file is replaced by fresh progress with the first box open; the old
                // data is lost.
                return CreateNewFile();
            }
        }


        public byte[] ToBytes()
        {
            return _playerData.ToBytes();
        }

        public void FromBytes(byte[] bytes)
        {
            // Replaces local progress entirely and saves it.
            _playerData = Data.FromBytes(bytes);
            SaveToDisk();
        }

        public void MergeWith(byte[] bytes)
        {
            Data bytesState = Data.FromBytes(bytes);
            // Combines local and incoming progress so levels and boxes from both sides are kept,
            // then saves.
            _playerData = Merge(_playerData, bytesState);
            SaveToDisk();
        }

        private static Data Merge(Data state0, Data state1)
        {
            Data merged = new Data();
            // Union already drops duplicates; sorting keeps the order that PassCurrentLevel
            // maintains.
            merged.LevelsDone = state0.LevelsDone.Union(state1.LevelsDone).Distinct().ToList();
            merged.LevelsDone.Sort();

            merged.BoxesUnlocked = state0.BoxesUnlocked.Union(state1.BoxesUnlocked).Distinct().ToList();
            merged.BoxesUnlocked.Sort();

            merged.TutorialPassed = state0.TutorialPassed || state1.TutorialPassed;
            // The larger play time wins rather than the sum, e.g. 2h and 3h merge to 3h.
            merged.TotalTimePlayed = state0.TotalTimePlayed.TotalSeconds > state1.TotalTimePlayed.TotalSeconds ? state0.TotalTimePlayed : state1.TotalTimePlayed;
            merged.BoughtNoAds = state0.BoughtNoAds || state1.BoughtNoAds;
            // Pending achievements are unioned but not sorted.
            merged.PendingAchievements = state0.PendingAchievements.Union(state1.PendingAchievements).ToList();
            // The later hint use is kept with its level, so its cooldown carries over.
            Data hint = state0.HintTimeStamp >= state1.HintTimeStamp ? state0 : state1;
            merged.HintLevelId = hint.HintLevelId;
            merged.HintTimeStamp = hint.HintTimeStamp;

            return merged;
        }

        private static Data CreateNewFile()
        {
            using (StreamWriter w = File.CreateText(Path))
            {
                var ps = new Data();
                ps.BoxesUnlocked.Add(ResourceManager.StaticLevelData.LevelGroups.First().FolderNameId);
                w.Write(JsonUtility.ToJson(ps));
                return ps;
            }
        }

        [Serializable]
        public class Data
        {
            [SerializeField] private double _totalTimePlayedSeconds;  // can't serialize TimeSpan

            public bool TutorialPassed;
            public string HintLevelId;
            [SerializeField] private long _hintTimeStamp;     // can't serialize DateTime
            public bool BoughtNoAds;

            public System.Collections.Generic.List<string> LevelsDone = new System.Collections.Generic.List<string>();
            public System.Collections.Generic.List<string> BoxesUnlocked = new System.Collections.Generic.List<string>();
            public System.Collections.Generic.List<string> PendingAchievements = new System.Collections.Generic.List<string>();


            public DateTime HintTimeStamp
            {
                get
                {
                    // Zero, the value in a new record, reads as no hint ever used, so the cooldown
                    // end lies far in the past.
                    if(_hintTimeStamp == 0)
                    {
                        return DateTime.MinValue;
                    }

                    // ToBinary keeps the DateTimeKind, so a UTC stamp reads back as UTC.
                    return DateTime.FromBinary(Convert.ToInt64(_hintTimeStamp));

                }
                set { _hintTimeStamp = (value).ToBinary(); }
            }

            public TimeSpan TotalTimePlayed
            {
                get { return TimeSpan.FromSeconds(_totalTimePlayedSeconds); }
                set { _totalTimePlayedSeconds = value.TotalSeconds; }
            }

            public byte[] ToBytes()
            {
                string json = JsonUtility.ToJson(this);
                // Encoding.Default depends on the platform, so both ends must share it for
                // non-ASCII text to round-trip.
                byte[] jsonBytes = Encoding.Default.GetBytes(json);
                return jsonBytes;
            }

            public static Data FromBytes(byte[] bytes)
            {
                string json = Encoding.Default.GetString(bytes);
                Data data = JsonUtility.FromJson<Data>(json);
                return data;
            }
        }
    }
}
