/*
 * Inspector-callable hook that asks the game's level loader to load the current level.
 */
using UnityEngine;

public class LevelLoaderCallback : MonoBehaviour
{
    public void Current()
    {
        GameCore.Instance.LevelLoader.LoadCurrent();
    }
}
