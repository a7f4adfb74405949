/*
 * Gates hint use behind either a cooldown or a rewarded ad. Players who bought no-ads get a timer:
 * the end time is the stored hint timestamp plus the configured timeout, and while it lies ahead,
 * two coroutines show the time left as text and as a radial fill with the hint buttons disabled.
 * Other players see an ad button once a hint was used, and finishing the ad clears that flag.
 * UseHint records the level and time once per level.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace RayTrace.GUI
{
    public class HintTimer : MonoBehaviour
    {
        public Button ShowAdBtn;
        public Button HintBtn0;
        public Button HintBtn1;
        public Image CountdownTimer;
        public GameObject Root;
        public GameObject TimerRoot;

        private DateTime _endTime;
        public Text _timerText;

        private bool BoughtNoAds { get { return GameCore.Instance.PlayerState.Get(s => s.BoughtNoAds); } }

        public void Ad()
        {
            // A set HintUsed flag means a hint was taken, so the ad button shows instead of the
            // timer until an ad finishes.
            bool showTimer = GameCore.PlayerPrefsHelper.HintUsed;
            ShowAdBtn.gameObject.SetActive(showTimer);
            TimerRoot.SetActive(!showTimer);
            if (!showTimer)
                VisualsEnabled = true;
        }

        private void OnEnable()
        {
            Init();
        }

        public void Init()
        {
            StopAllCoroutines();

            if (BoughtNoAds)
            {
                CacheEndTime();
                VisualsEnabled = true;

                // No countdown starts when the hint is already available.
                if (HintEnabled())
                    return;

                StartCoroutine(Countdown());
                StartCoroutine(SmoothRadialCoundown());
            }
            else
            {
                Ad();
            }
        }

        public void WatchAd()
        {
            GameCore.Instance.AdManager.ShowAd("rewardedVideo");
            // The listener is removed again in OnRewardVideoFinished, so each watch handles one
            // finish.
            GameCore.Instance.AdManager.OnFinished.AddListener(OnRewardVideoFinished);
        }

        public void OnRewardVideoFinished()
        {
            GameCore.PlayerPrefsHelper.HintUsed = false;
            Ad();
            GameCore.Instance.AdManager.OnFinished.RemoveListener(OnRewardVideoFinished);
        }


        private IEnumerator SmoothRadialCoundown()
        {
            int total = ResourceManager.Toolbox.HintTimeoutSeconds;

            while (TimerActive)
            {
                // The fill is time left over total, e.g. 30 of 120 seconds left gives 0.25, so the
                // ring empties as time runs out.
                CountdownTimer.fillAmount = (float) (Subtracted.TotalSeconds / total);
                yield return new WaitForEndOfFrame();
            }
        }

        private IEnumerator Countdown()
        {
            VisualsEnabled = false;

            while (TimerActive)
            {
                TimeSpan s = Subtracted;
                // Shows the time left as mm:ss, e.g. 95 seconds gives 01:35; Minutes excludes
                // hours, so an hour or more loses the hour part.
                _timerText.text = string.Format("{0}:{1}", s.Minutes.ToString("D2"), s.Seconds.ToString("D2"));

                yield return new WaitForSeconds(1f);
            }

            VisualsEnabled = true;
        }

        /// <summary>
        /// True enables the hint buttons and hides the timer root; false does the reverse.
        /// </summary>
        public bool VisualsEnabled
        {
            set
            {
                Root.SetActive(!value);
                HintBtn0.interactable = value;
                HintBtn1.interactable = value;
            }
        }

        public bool HintEnabled()
        {
            string p = CurrentLevelPathId;

            if (string.IsNullOrEmpty(p))
                return false;

            string id = GameCore.Instance.PlayerState.Get(d => d.HintLevelId);
            // The hint stays open, case-insensitively, on the level it was used for; other levels
            // wait for the cooldown.
            if (StringComparer.InvariantCultureIgnoreCase.Compare(id, p) == 0)
                return true;

            return !TimerActive;
        }

        private static string CurrentLevelPathId
        {
            get { return GameCore.Instance.LevelLoader.CurrentLevel == null ? null : GameCore.Instance.LevelLoader.CurrentLevel.PathId; }
        }

        public void UseHint()
        {
            var id = GameCore.Instance.PlayerState.Get(d => d.HintLevelId);

            // Repeat use on the same level keeps the first timestamp, so the cooldown does not
            // restart.
            if (StringComparer.InvariantCultureIgnoreCase.Equals(GameCore.Instance.LevelLoader.CurrentLevel.PathId, id)) 
                return;

            GameCore.PlayerPrefsHelper.HintUsed = true;

            GameCore.Instance.PlayerState.Set(d => {
                d.HintLevelId = CurrentLevelPathId; 
                d.HintTimeStamp = DateTime.UtcNow; 
            });

            // With no-ads, the timestamp is refreshed when the next level starts loading, so the
            // cooldown counts from leaving the level.
            if (BoughtNoAds)
                GameCore.Instance.LevelLoader.OnLevelLoadStarted.AddListener(UpdateTimeAndUnsubscribe);
        }

        private void UpdateTimeAndUnsubscribe()
        {
            GameCore.Instance.PlayerState.Set(d => d.HintTimeStamp = DateTime.UtcNow);
            GameCore.Instance.LevelLoader.OnLevelLoadStarted.RemoveListener(UpdateTimeAndUnsubscribe);
            CacheEndTime();
        }

        private bool TimerActive
        {
            get { return Subtracted.TotalSeconds > 0; }
        }

        private TimeSpan Subtracted
        {
            get { return _endTime.Subtract(DateTime.UtcNow); }
        }

        public void ResetEndTime()
        {
            // With the end time at MinValue, the remaining span is negative and the timer counts
            // as inactive.
            _endTime = DateTime.MinValue;
            GameCore.Instance.PlayerState.Set(d => d.HintTimeStamp = _endTime);
        }

        private void CacheEndTime()
        {
            _endTime = GameCore.Instance.PlayerState.Get(d => d.HintTimeStamp).AddSeconds(ResourceManager.Toolbox.HintTimeoutSeconds);
        }
    }
}
