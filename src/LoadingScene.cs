using UnityEngine;

public class LoadingScene : MonoBehaviour {
    public Texture2D loadingTexture;
	// Use this for initialization
	void Start () {
        // Hands straight off to the Demo scene as soon as this scene starts.
        LevelLoadFade.FadeAndLoadLevel("Demo", Color.black, 0.5f, 0); 
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
