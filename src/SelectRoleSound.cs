/*
 * Serializable holder for an array of audio clips, so the array can be edited as a field in the
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class SelectRoleSound
{
    public AudioClip[] selectSound;
}
