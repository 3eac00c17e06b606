using UnityEngine;

public class CityBossObs1 : MonoBehaviour
{
    private bool isMorph = false;
    public string animationName = "";
    private Animation ani;
    private bool isHidden = false;

    /// <summary>
    /// The first time it is enabled the prop hides itself, so it is only meant to show after
    /// something reactivates it.
    /// </summary>
    void OnEnable()
    {
        if (ani == null)
        {
            ani = GetComponent<Animation>();
        }
        if (!isHidden)
        {
            isHidden = true;
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The morph animation plays at most once per instance, on the first touch by an object tagged
    /// BossFly.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (isMorph)
            return;
        if (other.tag == "BossFly")
        {
            ani.Play(animationName);
            isMorph = true;
        }
    }

    /// <summary>
    /// Outside the Gaming state, disabling the prop destroys it instead of keeping it for reuse.
    /// </summary>
    void OnDisable(){
        if(Master.gameState != GameState.Gaming)
            Destroy (gameObject);
    }
}
