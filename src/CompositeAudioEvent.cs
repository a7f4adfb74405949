/*
 * Plays one child audio event chosen at random, with a chance proportional to its Weight.
 */
using System;
using UnityEngine;

public class CompositeAudioEvent : AudioEvent
{
    [Serializable]
    public struct CompositeEntry
    {
        public AudioEvent Event;
        public float Weight;
    }

    public CompositeEntry[] Entries;

    public override void Play(AudioSource source)
    {
        var totalWeight = 0f;
        for (var i = 0; i < Entries.Length; i++)
            totalWeight += Entries[i].Weight;
        
        // Example: weights 1 and 3 give a total of 4. A roll of 2.5 exceeds 1 and leaves 1.5,
        // which is within 3, so the second entry plays. With no entries, nothing plays.
        var weight = UnityEngine.Random.Range(0, totalWeight);
        for (var i = 0; i < Entries.Length; i++)
        {
            if (weight > Entries[i].Weight)
            {
                weight -= Entries[i].Weight;
            }
            else
            {
                Entries[i].Event.Play(source);
                break;
            }
        }
    }
}
