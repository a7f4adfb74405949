/*
 * Holds the ordered list of level groups as an asset and answers progress questions about it.
 * LevelData combines the saved record with that list: it picks the current level, finds its group
 * and the level after it, and finds the first group not yet unlocked along with how many
 * completions of the group before it are still needed. SearchData answers lock, completion and
 * order queries, comparing path ids ordinally.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace RayTrace.GUI
{
	[CreateAssetMenu]
	public class StaticLevelData : ScriptableObject
	{
		#region Static properties

		public static StaticLevelData Instance => ResourceManager.StaticLevelData;

		#endregion

		[SerializeField]
		public List<LevelGroup> LevelGroups = new List<LevelGroup>();
		const string ScenesRoot = "Assets/Scenes/";

		public static LevelScene SceneById(string id)
		{
			// Null if no level in any group has this exact PathId; matching is ordinal and
			// case-sensitive.
			return (from g in Instance.LevelGroups from l in g.Levels 
				where string.CompareOrdinal(l.PathId, id) == 0 select l).FirstOrDefault();
		}

		/// <summary>
		/// Falls back to the first level of the first group when the stored id is empty or belongs
		/// to no group.
		/// </summary>
		public void ValidateLastLevel()
		{
			var lastId = GameCore.PlayerPrefsHelper.LastLevelId;
			if (string.IsNullOrEmpty(lastId) || !LevelData(lastId).Exists)
			{
				GameCore.PlayerPrefsHelper.LastLevelId = Instance.LevelGroups.First().Levels.First().PathId;
			}
		}

		public class SearchData
		{
			public ReadOnlyCollection<string> Completed;
			public ReadOnlyCollection<string> BoxesUnlocked;
			public LevelGroup CurrentBox;
			public LevelGroup NextBox;
			public LevelScene Cur;
			public LevelScene NextLevel;
			public int NextBoxCounter;

			public bool Locked(LevelScene lvl)
			{
				// Levels are ordered by ordinal path id, so any id sorting after the current one
				// counts as locked.
				return string.CompareOrdinal(lvl.PathId, Cur.PathId) > 0;
			}

			public bool Current(LevelScene lvl)
			{
				return lvl == GameCore.Instance.LevelLoader.CurrentLevel;
			}

			public bool Locked(LevelGroup box)
			{
				// The first group (index 0) and the current group never count as locked.
				return box != CurrentBox && !BoxesUnlocked.Contains(box.FolderNameId) && BoxNumber(box) != 0;
			}

			public bool Current(LevelGroup box)
			{
				// A substring test on the loaded level's path id.
				return GameCore.Instance.LevelLoader.CurrentLevel.PathId.Contains(box.FolderNameId);
			}

			public bool Complete(LevelScene level)
			{
				return Completed.Contains(level.PathId);
			}

			public bool Opened(LevelScene level)
			{
				return string.CompareOrdinal(level.PathId, Cur.PathId) <= 0;
			}

			public int BoxNumber(LevelGroup box)
			{
				return StaticLevelData.Instance.LevelGroups.IndexOf(box);
			}

			/// <summary>
			/// True only when the current level ends its group, the next level lies in NextBox, and
			/// that box is not unlocked.
			/// </summary>
			public bool NextLevelIsFromBoxThatIsLocked
			{
				get
				{
					if (CurrentBox == null)
					{
						return false;
					}

					var lastLevelInBox = CurrentBox.Levels.Last();
					
					if (lastLevelInBox != Cur)
					{
						return false;
					}

					if (NextLevel == null || !NextLevel.PathId.Contains(NextBox.FolderNameId))
					{
						return false;
					}

					return !BoxesUnlocked.Contains(NextBox.FolderNameId);
				}
			}

			public bool Exists => CurrentBox != null;
		}

		public static SearchData LevelData(string curLevelId = null)
		{
			var state = GameCore.Instance.PlayerState.Get((PlayerState.Data s) => s);
			var allLevels = state.LevelsDone;
			var data = new SearchData();
			{//fill boxes unlocked data
				data.BoxesUnlocked = state.BoxesUnlocked.AsReadOnly();
			}

			if (string.IsNullOrEmpty(curLevelId))
			{
				// With no id given, uses the last completed id in list order, which is the highest
				// since the list is sorted, else the stored last level.
				curLevelId = allLevels.LastOrDefault();
				if (string.IsNullOrEmpty(curLevelId)) // no levels yet
				{
					curLevelId = GameCore.PlayerPrefsHelper.LastLevelId;
				}
			}
			
			data.Cur = SceneById(curLevelId); // current level, it built or last opened one

			data.Completed = allLevels.AsReadOnly(); // list of levels that done, uses to mark level complete

			LevelScene onePrev = null;
			foreach (var bx in Instance.LevelGroups)
			{
				if (data.NextLevel != null)
					break;

				foreach (var lvl in bx.Levels)
				{
					// onePrev trails one level behind across group borders, so the first level of
					// the next group follows the last level of the current one.
					if (onePrev == data.Cur) // if previous level is current - this will be next level
					{
						data.NextLevel = lvl;
						break;
					}

					onePrev = lvl;


					if (string.CompareOrdinal(lvl.PathId, curLevelId) != 0)
					{
						continue;
					}

					data.CurrentBox = bx;
				}
			}

			var prev = Instance.LevelGroups.First();

			foreach (var bx in Instance.LevelGroups)
			{
				data.NextBox = bx;
				// NextBox ends as the first group not unlocked, or as the last group if all are
				// unlocked.
				if (!state.BoxesUnlocked.Contains(bx.FolderNameId))
				{
					// Completions still needed, counting done ids that contain the previous
					// group's folder id; e.g. 20 required with 17 done gives 3.
					data.NextBoxCounter =
						prev.CountToUnlockNextBox - allLevels.Count(l => l.Contains(prev.FolderNameId));
					break;
				}

				prev = bx;
			}

			return data;
		}
	}
}
