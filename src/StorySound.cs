/*
 * Serializable pair of a sound id and an AudioClip, so lists of these can be set up in the Unity
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class StorySound
{
    public int soundId;
    public AudioClip sound;
}
