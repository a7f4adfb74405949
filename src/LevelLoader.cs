/*
 * Switches levels. It announces the start, unloads the current level scene if there is one,
 * records the new level and saves its id as the last played, then loads its build index additively
 * beside the first scene.
 */
using RayTrace.GUI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class LevelLoader
{
    public LevelScene CurrentLevel;
    public SceneCallback CurrentScene;
    public UnityEvent OnLevelLoadStarted = new UnityEvent();

    public void LoadCurrent()
    {
        Load(StaticLevelData.SceneById(GameCore.PlayerPrefsHelper.LastLevelId));
    }

    public void Load(LevelScene level)
    {
        OnLevelLoadStarted.Invoke();

        // Levels load additively beside the first scene, so the previous one is unloaded first.
        if (CurrentScene)
            CurrentScene.Unload();
        CurrentScene = null;

        CurrentLevel = level;
        // The id is saved before loading begins, so LoadCurrent returns to this level on the next
        // start.
        GameCore.PlayerPrefsHelper.LastLevelId = level.PathId;
        SceneManager.LoadSceneAsync(level.BuildIndex, LoadSceneMode.Additive);
    }
}
