/*
 * Base asset for playable sounds; each subclass decides how to set up and start the given
 * AudioSource.
 */
using UnityEngine;

public abstract class AudioEvent : ScriptableObject
{
    public abstract void Play(AudioSource source);
}
