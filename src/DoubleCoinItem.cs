/*
 * A pickup that, when isRandom is set, stays active on enable only on a 20% roll while no
 * double-coin time remains. Touching it hides it, plays the award effect and sound, and starts
 * double coins.
 */
using UnityEngine;

public class DoubleCoinItem : MonoBehaviour {
	public bool isRandom = true;
	void OnEnable()
	{
		if(isRandom)
		{
			if (Random.Range (0, 100) < 20 && PriviVelManager.getInstance().mInf!=null && PriviVelManager.getInstance().mInf.GetPropTime(PropType.DoubleCoin) == 0) 
				gameObject.SetActive(true);
			else
				gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter( Collider other )
	{
		if( other.CompareTag("Player"))
		{
			gameObject.SetActive(false);
			PlayerControl.self.createAwardSpard();
			if(MusicManager.self) MusicManager.self.PlayCoin();
			if(PriviVelManager.getInstance().mInf != null)
			{
				PriviVelManager.getInstance().mInf.StartDoubleCoin();
			}
		}
	}
}
