/*
 * Registers a click listener on this object's Button that logs the click and plays the standard
 * button sound through the level UI controller.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class PlayButtonSound : MonoBehaviour {

	void Awake()
    {
        Button button = GetComponent<Button>();
        
        if(button != null)
        {
            button.onClick.AddListener(PlaySound);
        }
    }

    public void PlaySound()
    {
        HowinLog.Log("PlaySound");
        ModelLevelUIController.ModelLevelImpl.PlayMusic(PlayMusicID.Sound_Btn);
    }
}
