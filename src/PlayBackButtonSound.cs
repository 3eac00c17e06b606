/*
 * Hooks the Button on the same object so that each click logs and plays the back sound through the
 * level UI controller's music player.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PlayBackButtonSound : MonoBehaviour {

    void Awake()
    {
        Button button = GetComponent<Button>();
        
        if(button != null)
        {
            button.onClick.AddListener(PlayBackSound);
        }
    }

    public void PlayBackSound()
    {
        HowinLog.Log("PlayBackSound");
        ModelLevelUIController.ModelLevelImpl.PlayMusic(PlayMusicID.Sound_Back);
    }
}
