using System.Collections;
using UnityEngine;

public class PetEggAniControl : MonoBehaviour
{

    public float[] waitTime = { 6f, 10f, 14f, 18f, 22f };
    private float time = 0;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(AniOnce());
    }

    IEnumerator AniOnce()
    {
        if (transform.name.Substring(0, 3) == "fen")
        {
            yield return new WaitForSeconds(GetComponent<Animation>().GetClip("BreakEgg").length);
            ChangeAni();
        }
        else
        {
            ChangeAni();
        }
    }

    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (time > waitTime[Random.Range(0, 3)])
        {
            ChangeAni();
        }
    }

    void ChangeAni()
    {
#if UNITY_IPHONE
        Animation _anim = GetComponent<Animation>();
        if (_anim.IsPlaying("Idle1"))
        {
            _anim.Play("Idle2");
            _anim.PlayQueued("Idle1");
        }
        else
        {
            GetComponent<Animation>().Play("Idle1");
        }
#else
		if (GetComponent<Animation> ().IsPlaying ("Idle1")) {
			GetComponent<Animation>().Play ("Idle2");
			GetComponent<Animation> ().PlayQueued ("Idle1");
		} else {
			GetComponent<Animation>().Play ("Idle1");
		}
#endif
        time = 0;
    }
}
