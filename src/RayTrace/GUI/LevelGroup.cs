/*
 * Serializable data for a box of levels: its folder id, its levels, the completions needed to
 * unlock the next box and an open event, plus each level's ids, build index and menu number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace RayTrace.GUI
{
    [Serializable]
    public class LevelGroup
    {
        [HideInInspector] public string FolderNameId;
        public List<LevelScene> Levels;
        public int CountToUnlockNextBox = 20;
        public UnityEvent OnOpen = new UnityEvent();
    }

    [Serializable]
    public class LevelScene
    {
        [HideInInspector] public string SerializedName;
        [HideInInspector] public string PathId;
        [HideInInspector] public int BuildIndex;
        public int MenuIndex;
    }
}
