/*
 * On Start, registers this scene with the level loader and makes it the active scene; Unload
 * removes the scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneCallback : MonoBehaviour
{
    private void Awake()
    {
    }

    private void Start()
	{
	    GameCore.Instance.LevelLoader.CurrentScene = this;
        SceneManager.SetActiveScene(gameObject.scene);
    }

	public void Unload()
	{
		SceneManager.UnloadSceneAsync(gameObject.scene);
	}
}
