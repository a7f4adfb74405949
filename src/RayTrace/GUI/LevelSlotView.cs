/*
 * Shows one level slot. Init writes its menu number into every text and raises events telling
 * whether it is the loaded level and whether it is complete, and Load loads that level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RayTrace.GUI
{
    public class LevelSlotView : MonoBehaviour
    {
        public Text[] Texts;

        private LevelScene _data;
        public BoolEvent CurrentLevel = new BoolEvent();
        public BoolEvent LevelComplete = new BoolEvent();

        public void Init(LevelScene boxLevel, StaticLevelData.SearchData searchData)
        {
            _data = boxLevel;
            // Reference comparison, so this is true only when the loader holds this same
            // LevelScene object.
            CurrentLevel.Invoke(GameCore.Instance.LevelLoader.CurrentLevel == _data);
            LevelComplete.Invoke(searchData.Complete(_data));

            foreach (Text text in Texts)
            {
                text.text = boxLevel.MenuIndex.ToString();
            }
        }

        public void Load()
        {
            GameCore.Instance.LevelLoader.Load(_data);
            GameCore.Instance.GuiManager.State = GuiManager.StateEnum.ChooseLevels;
        }
    }
}
