/*
 * Runs one collectible coin. Each frame it matches a child object to the double-coin prop state,
 * spins the gold model and pulls the coin toward a point ahead of and above the player. The pull
 * happens while the magnet prop is on and the player is under 100 units away, or after
 * StartMoveToPlayer has been called. On contact with the player it plays a sound and effect, adds
 * its value to coins and score (doubled under either double-coin state) and deactivates itself.
 */
using UnityEngine;

public class Coins : MonoBehaviour
{
	private float offset = 0f;
	private float startTime = 0f;

	public GameObject xigua1_2;
	public GameObject xigua1_4;
	private float start;
	private int coinId = 0;
	private bool isMove2Player = false;
	public bool isParachuteActive = false;
	public static float activeTime;

	public int coinValue;
	
	public Transform tr;
	public Transform goldTr;
	Transform targetTrans;

	Vector3 target;

	void OnEnable ()
	{
		if(PlayerControl.self == null) return;
		isMove2Player = false;
		startTime = 0f;
		targetTrans = PlayerControl.self.tr;
		
	}
	
	void OnDisable ()
	{

	}
	
	void Update ()
	{
		if(PropManager.instance && PropManager.instance.m_PropUseState.isDoubleCoin)
		{
			if(!xigua1_2.activeSelf)
				xigua1_2.SetActive(true);
		}
		else
		{
			if(xigua1_2.activeSelf)
				xigua1_2.SetActive(false);
		}
		
		goldTr.Rotate(Vector3.up, 5);
		if(PropManager.instance && PropManager.instance.m_PropUseState.isMagent)
		{
			if(Vector3.Distance(tr.position, targetTrans.position) < 100)
				MoveToPlayer();
		}
		else if(isMove2Player)
			MoveToPlayer();
	}
	
	void MoveToPlayer()
	{
		target = targetTrans.position + targetTrans.forward * 10 + targetTrans.up * 5;
		// The lerp factor scales with frame time and the player's speed multiplier; at 0.02 s × 15
		// × 1 the coin closes 30% of the remaining gap each frame.
		tr.position = Vector3.Lerp(tr.position, target, Time.deltaTime * 15 * PlayerControl.self.speedMulti());
	}
	
	public void StartMoveToPlayer()
	{
		isMove2Player = true;
	}
	
	private void OnTriggerEnter( Collider other )
	{
		if (other.CompareTag("Player")) {
			if(MusicManager.self) MusicManager.self.PlayCoin();
			PlayerControl.self.createAwardSpard();
			if((object)PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.IsDoubleCoin() || PriviVelManager.getInstance().mInf.IsPlaytimeDoubleCoin()))
			{
				PlayerControl.self.AddCoin(coinValue * 2);
				PlayerControl.self.AddScore(coinValue * 2);
			}
			else
			{
				PlayerControl.self.AddCoin(coinValue);
				PlayerControl.self.AddScore(coinValue);
			}
			gameObject.SetActive(false);
		}
	}
}
