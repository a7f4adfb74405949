/*
 * Binds a UI toggle to a stored sound-off preference, with the toggle on meaning sound on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundCallback : MonoBehaviour
{

    public Toggle Toggle;
    public AudioListener AudioListener;

    void OnEnable()
    {
        // The self-assignment runs the setter so the listener volume matches the stored preference
        // before the toggle syncs.
        SoundOff = SoundOff;
        Toggle.isOn = !SoundOff;
        Toggle.onValueChanged.AddListener(b =>
        {
            SoundOff = !b;
        });
    }

    public bool SoundOff
    {
        get { return GameCore.PlayerPrefsHelper.SoundOff; }
        set
        {
            GameCore.PlayerPrefsHelper.SoundOff = value;
            AudioListener.volume= value?0:1;
        }
    }
}
