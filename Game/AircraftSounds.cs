/*
 * Plays one clip from aircraftSounds by index as a one-shot on the object's AudioSource,
 * overlapping any sound already playing.
 */
using System;
using UnityEngine;

[Serializable]
public class AircraftSounds : MonoBehaviour
{
    public AudioClip[] aircraftSounds;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void playSound(int clipToPlay)
    {
        audio.PlayOneShot(aircraftSounds[clipToPlay]);
    }
}
