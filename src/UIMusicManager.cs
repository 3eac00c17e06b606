/*
 * Plays UI audio: looping menu music on this object's own audio source when music is on, and
 * one-shot clips on the UI manager's shared source. OnEnable must run first, registering with
 * MusicManager and caching that shared source.
 */
using UnityEngine;

public class UIMusicManager : MonoBehaviour {

	public AudioClip MenuBGM;
    public string MenuBGMName;
    public AudioClip[] roles;
    public string[] rolesName;

    //礼包购买
    public AudioClip[] ultraManPackageSound;
    public AudioClip[] equipPackageSound;
    public AudioClip[] newPlayerPackageSound;
    public AudioClip[] weaponGiftSound;

    private AudioSource UIAudio;

	void OnEnable()
	{
		MusicManager.instance.uiMusic = this;
		UIAudio = UIManager.instance.audio;
	}

	public void PlayMenuBGM()
	{
		if (MusicManager.instance.IsMusicOn)
		{
			audio.clip = MenuBGM;
            audio.loop = true;
			audio.Play();
		}
	}

    public void PlayerRoleSound(int roleId)
    {
        // Ids of 100 and up map back down, e.g. 103 plays roles[3].
        if (roleId >= 100)
            roleId = roleId - 100;
        Play(roles[roleId]);
    }
	
	public void Play(AudioClip audio)
	{
		UIAudio.PlayOneShot(audio);
	}

    public void Play(string audioName)
    {
        AudioClip clip = GetAudioClip(audioName);
        UIAudio.PlayOneShot(clip);
    }

    public AudioClip GetAudioClip(string audioName)
    {
        return Resources.Load("Audios/" + audioName) as AudioClip;
    }
}
