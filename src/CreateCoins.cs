/*
 * Lays coins over a map node in one of two ways. Without isSplined, pooled coins form a pattern
 * between the node's start and end points, chosen by turnMode. With isSplined, prop coins are
 * instantiated and spread evenly along a spline after a one-second wait. Each placed coin is
 * stored in a 50-slot array, parented to this object and named by its order, and DestroyCoins
 * later hands the stored coins back to the pool. CreateCoin sets isFixed and runs the layout with
 * a 75% chance.
 */
using UnityEngine;
using System.Collections;

public class CreateCoins : MonoBehaviour {

	public int CoinNums;
	public bool isFixed = false;
	public bool isCoexist = true;
	public bool isSplined = false;
	public TurnMode turnMode = TurnMode.Straight;
	/// <summary>
	/// Lane offsets along the node's forward axis; offSetId picks one of the three.
	/// </summary>
	private float[] offsetX = new float[3] { 2.6f, 0f, -2.6f };
	public SplineController[] splineControllers;
	private SplineController sc;
	private GameObject[] coins;
	private int coinIndex;
	private int coinNum= 0;
	// Use this for initialization
	void Start () {
	
	}

	public void CreateCoin()
	{
		isFixed = true;
		// Random.Range(0, 100) returns 0 to 99, so values 0 to 74 pass, 75 in 100.
		if (Random.Range (0, 100) < 75) {
						CreateCoinsCoroutine ();
				}
	}

	public void CreateCoinsCoroutine()
	{
		// Replaces any earlier array, so DestroyCoins should run before a new layout to return the
		// earlier coins.
		coins = new GameObject[50];
		coinIndex = 0;
		if (!isSplined) {
			switch(turnMode)
			{
			case TurnMode.Straight:
			case TurnMode.Down:
				CreateStraightCoin(10);
				break;
			case TurnMode.Jump:
				CreateJumpCoin(20);
				break;
			case TurnMode.Right:
			case TurnMode.Left:
				CreateLeftCoin(20);
				break;
			case TurnMode.LeftHalf:
				CreateLeftHalfCoin(30);
				break;
			case TurnMode.RightHalf:
				CreateRightHalfCoin(30);
				break;
			}
		}else{
			coinNum = CoinNums;
			StartCoroutine(Coin(0));
		}
	}

	private void CreateStraightCoin(int count){
		GameObject coin;

		Vector3 start = gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = gameObject.GetComponent<MapNode>().EndPoint.position;

		// The counters are static and shared across instances. The count climbs to 4, and the next
		// straight node resets it to 1 and draws a new lane from 0 to 2, so each drawn lane lasts
		// four straight nodes.
		if (!(offsetCount > 3)) {
			offsetCount++;
		} else {
			offsetCount = 1;
			offSetId = Random.Range(0, 3);
		}

		// Coins sit 2 units up and are shifted along forward by the lane value; lane 0 gives +2.6
		// and lane 2 gives -2.6.
		Vector3 offset = new Vector3(0f, 2f, 0f) + gameObject.transform.forward.normalized * offsetX[offSetId];
		for (int i = 0; i < count; ++i) 
		{
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = transform;
				// Spaced evenly from start; with count 10 the last coin sits 9/10 of the way
				// along, never at end itself.
				coin.transform.position = start + (end - start) / count * i + offset;
				coin.transform.localRotation = Quaternion.Euler(0, 30*i, 0);
				coin.name = (i+1).ToString();
			}
		}
	}

	private void CreateLeftHalfCoin(int count){
		GameObject coin;
		
		Vector3 start = gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = gameObject.GetComponent<MapNode>().EndPoint.position;


		// Same spacing as the straight row, held at a fixed +2.8 along forward instead of a drawn
		// lane.
		Vector3 offset = new Vector3(0f, 2f, 0f) + gameObject.transform.forward.normalized * 2.8f;
		for (int i = 0; i < count; ++i) 
		{
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = transform;
				coin.transform.position = start + (end - start) / count * i + offset;
				coin.transform.localRotation = Quaternion.Euler(0, 30*i, 0);
				coin.name = (i+1).ToString();
			}
		}
	}

	private void CreateRightHalfCoin(int count){
		GameObject coin;
		
		Vector3 start = gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = gameObject.GetComponent<MapNode>().EndPoint.position;


		// Mirror of the left half, shifted -2.8 along forward.
		Vector3 offset = new Vector3(0f, 2f, 0f) - gameObject.transform.forward.normalized * 2.8f;

		for (int i = 0; i < count; ++i) 
		{
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = transform;
				coin.transform.position = start + (end - start) / count * i + offset;
				coin.transform.localRotation = Quaternion.Euler(0, 30*i, 0);
				coin.name = (i+1).ToString();
			}
		}
	}

	private void CreateJumpCoin(int count)
	{
		GameObject coin;
		
		Vector3 start = gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = gameObject.GetComponent<MapNode>().EndPoint.position;

		for (int i = 0; i < count; ++i) 
		{
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = transform;
				// The first two and last two coins lie flat at 2 units up; the coins between them
				// follow a sine arc of up to 5 extra units.
				if(i < 2 || i > count - 3)
				{
					coin.transform.position = start + (end - start) / count * i + new Vector3(0f, 2f, 0f);
				}
				else
				{
					// With count 20, (i-2)/16 runs over i = 2 to 17; at i = 10 it is 0.5, sin(π/2)
					// = 1, so that coin is 7 units high.
					coin.transform.position = start + (end - start) / count * i + new Vector3(0f, 2f + 5f * Mathf.Sin( ( (i-2) * 1f / (count-4) )   * Mathf.PI), 0f);
				}
				coin.transform.localRotation = Quaternion.Euler(0, 30*i, 0);
				coin.name = (i+1).ToString();

			}
		}
	}

	// count must be even
	private void CreateLeftCoin(int count)
	{
		GameObject coin;

		int i = 0;

		Vector3 start = gameObject.GetComponent<MapNode>().StartPoint.position;
		Vector3 end = gameObject.GetComponent<MapNode>().EndPoint.position;
		// The corner is fixed at the world origin: the first half of the coins runs from start
		// toward it and the second half from it toward end.
		Vector3 center = Vector3.zero;

		for (i = 0; i < count / 2; ++i) 
		{
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = transform;
				// With count 20 the step is (center-start)/10, so i from 0 to 9 covers up to 9/10
				// of the way to the corner.
				coin.transform.position = start + new Vector3(0f, 2f, 0f) + (center - start) / count * 2 * i;
				coin.transform.localRotation = Quaternion.Euler(0, 30*i, 0);
				coin.name = (i+1).ToString();
			}
		}

		i = count / 2;
		for (; i < count; ++i) 
		{
			coin = AssetManager.self.GetCoin();
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = transform;

				// The second half starts its own count at 0 from the corner, so i = 10 sits
				// exactly on the corner point, 2 units up.
				coin.transform.position = center + new Vector3(0f, 2f, 0f) + (end - center) / count * 2 * (i - count / 2);
				coin.transform.localRotation = Quaternion.Euler(0, 30*i, 0);
				coin.name = (i+1).ToString();
			}
		}
	}
	
	public void DestroyCoins()
	{
		if (coins != null) {
			for (int i = 0; i < coins.Length; ++i) 
			{
				if (coins [i] != null) {
					// Each non-null slot is handed back to the pool and then the array is dropped,
					// so a second call does nothing.
					AssetManager.self.PutbackCoin(coins [i]);
				}
			}
			coins = null;
		}
	}

	/// <summary>
	/// Waits one second, then instantiates CoinNums prop coins at equal percentages along the
	/// chosen spline; CoinNums 5 gives 0, 0.25, 0.5, 0.75 and 1.
	/// </summary>
	IEnumerator Coin(int index){
		AssetManager assetManager = AssetManager.self;
		sc = splineControllers [index];
		yield return new WaitForSeconds (1f);
		int from = 0;
		int to = CoinNums - 1;
		float length = 1f / (CoinNums - 1);
		print("start:"+from+" end:"+to);
		for (int i = from; i <= to; i++) {
			float percentage = i * length;
			Vector3 _pos = sc.GetPointAtPercent(percentage);
			GameObject coin = Instantiate (assetManager.PropCoin, _pos, Quaternion.Euler (0, 0, 0))as GameObject;
			if (coin != null) {
				coins [coinIndex] = coin;
				coinIndex++;
				coin.transform.parent = transform;
				coin.transform.position = _pos;
				coin.transform.localRotation = Quaternion.Euler(0, 30*i, 0);
				// Names add index × 100, so coins on spline 1 would start at 101.
				coin.name = (i+1+index*100).ToString();
			}
		}
		
		yield return 1;
	}

	void OnDrawGizmosSelected()
	{
		SplineController[] splineControllers = gameObject.GetComponents<SplineController>();
		SplineController sc = null;
		// Draws nothing until splines are assigned in the inspector.
		if(this.splineControllers == null)return;
		for(int i = 0; i < this.splineControllers.Length; i++)
		{
			sc = this.splineControllers[i];
			if(sc)
			{
				int coinCount = CoinNums;
				for(int j=0; j<coinCount; j++)
				{
					float percentage = j * 1f / (coinCount -1);
					Vector3 result = sc.GetPointAtPercent(percentage);
					Gizmos.DrawIcon(result, "coin.jpg");
				}
			}
		}
	}

	/// <summary>
	/// Static, so the lane choice carries over between every CreateCoins instance.
	/// </summary>
	private static int offsetCount = 1;
	private static int offSetId = 0;
	private static bool isCreate = false;
}
