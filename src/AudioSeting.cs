/*
 * Plays its AudioSource on enable if MusicManager's music setting is on. During play, it stops the
 * sound once the player has moved far enough past the object.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSeting : MonoBehaviour
{
	private AudioSource audioSource;
	private bool isMusicOn;
	public float disappearDistance = - 100f;
	private bool isAudioPlaying;

	void OnEnable ()
	{
		if (!audioSource) {
			audioSource = GetComponent<AudioSource>();
			audioSource.playOnAwake = false;
			audioSource.Stop();
		}
		if(MusicManager.self){
			isMusicOn = MusicManager.self.isMusic;
		}
		if(isMusicOn)
			audioSource.Play();
		isAudioPlaying = isMusicOn;
	}
	void OnDisable(){
		if(isMusicOn)
			audioSource.Stop();
	}
	void LateUpdate(){
		if(isAudioPlaying && Master.gameState == GameState.Playing){
			// The sound stops when the object's offset along the player's forward drops to
			// disappearDistance or below; with the default of -100, that is 100 units behind the
			// player.
			if(Vector3.Dot(PlayerControl.self.tr.forward, transform.position - PlayerControl.self.tr.position) <= disappearDistance){
				isAudioPlaying = false;
				audioSource.Stop();
			}
		}
	}
}
