/*
 * Runs a reward box on a road piece. On enable it shows the box and walks the child splines of the
 * coin object, one per frame, placing hidden pooled coins along each. When the player touches the
 * box, the parent's normal coins are hidden, the reward coins are revealed row by row with a
 * sound, the listed obstacles are deactivated and the box is hidden. On disable every stored coin
 * goes back to the pool. Awake collects the spline controllers that CreateCoins walks.
 */
using UnityEngine;
using System.Collections;

public class CoinBox : MonoBehaviour {
	public int coinCount = 3;

	public int coinRow = 30;

	public int coinColumn = 3;

	private ObjectUtil objUtil;

	private int controllerCount;

	private SplineController[] coinControllers;

	public GameObject[] hideObjstacles;

	public GameObject coin;

	public GameObject box;

	private GameObject[,] coins;

	public void Awake()
	{
		// The first index is the spline and the second is the coin along it, so coinRow bounds the
		// spline count and coinColumn bounds the coins per spline.
		coins = new GameObject[coinRow, coinColumn];
		// CreateCoins overwrites coinCount with each spline's coin count, so the inspector value
		// does not shape the layout.
		coinCount = 0;
		controllerCount = coin.transform.childCount;
		if(controllerCount > 0)
		{
			coinControllers = new SplineController[controllerCount];
			for(int i = 0; i < controllerCount; i++)
			{
				coinControllers[i] = coin.transform.GetChild(i).GetComponent<SplineController>();
			}
		}
	}
	
	public void OnEnable()
	{
		box.SetActive(true);
		// The parent's ObjectUtil is looked up on every enable; when there is none, touching the
		// box has no effect.
		objUtil = gameObject.transform.parent.transform.GetComponent<ObjectUtil>();
		StartCoroutine(CreateCoins());
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			if(objUtil != null)
			{
				objUtil.HideNormalCoins();
				ShowRewardCoins();
				HideObstacles();
				box.SetActive(false);
			}
		}
	}

	public void HideObstacles()
	{
		if(hideObjstacles!=null && hideObjstacles.Length >0)
		{
			for(int i=0;i<hideObjstacles.Length;i++)
			{
				if(hideObjstacles[i] != null)
					hideObjstacles[i].SetActive(false);
			}	
		}

	}

	void OnDrawGizmosSelected()
	{
		// Reads the controllers again here because, in the editor, Awake may not have run.
		controllerCount = coin.transform.childCount;
		if(controllerCount > 0)
		{
			coinControllers = new SplineController[controllerCount];
			for(int i = 0; i < controllerCount; i++)
			{
				coinControllers[i] = coin.transform.GetChild(i).GetComponent<SplineController>();
			}
		}
		SplineController sc = null;
		for(int i = 0; i < controllerCount; i++)
		{
			sc = coinControllers[i];
			if(sc)
			{
				sc.Setup(true);
				int coinCount = Mathf.FloorToInt(sc.Duration);
				for(int j=0; j<coinCount; j++)
				{
					// Max(1, ...) puts a lone coin at percent 0 instead of dividing by zero.
					float percentage = j * 1f / Mathf.Max(1, coinCount -1);
					Vector3 result = sc.GetPointAtPercent(percentage);
					Gizmos.DrawIcon(result, "coin.png");
				}
			}
		}
	}

	IEnumerator CreateCoins()
	{
		SplineController splineController = null;
		for( int c = 0 ; c < controllerCount ; ++c)
		{
			// A frame before each spline: the road that enables the box is put in place after it is
			// enabled, and one spline per frame spreads the pool requests over several frames.
			yield return 1;
			splineController = coinControllers[c];
			
			splineController.Setup(true);
			// One coin per whole unit of spline duration; a duration of 4.7 gives 4 coins at
			// percentages 0, 1/3, 2/3 and 1.
			coinCount = Mathf.FloorToInt(splineController.Duration);
			for(int i = 0; i < coinCount; i++)
			{
				coins[c, i] = AssetManager.self.GetCoin();
				coins[c, i].transform.rotation = splineController.GetQuaternionAtPercent(i * 1f / Mathf.Max(1, coinCount -1));
				coins[c, i].transform.position = splineController.GetPointAtPercent(i * 1f / Mathf.Max(1, coinCount -1));
				coins[c, i].SetActive(false);
			}
		}
	}

	public void ShowRewardCoins()
	{
		StartCoroutine(RewardCoins());
	}

	IEnumerator RewardCoins()
	{
		for(int row = 0; row < coinRow; row++)
		{
			for(int column = 0; column < coinColumn; column ++)
			{
				if(coins[row, column] != null)
				{
					coins[row, column].SetActive(true);
				}
			}
			// One sound per row, 0.07 s apart, so 30 rows take about 2.1 s to appear.
			if(MusicManager.self) MusicManager.self.PlayCoin();
			yield return new WaitForSeconds(0.07f);
		}
	}

	private void ReturnCoinToPoor()
	{
		for(int row = 0; row < coinRow; row++)
		{
			for(int column = 0; column < coinColumn; column ++)
			{
				if(coins[row, column] != null)
				{
					AssetManager.self.PutbackCoin(coins[row, column]);
					coins[row, column] = null;
				}
			}
		}
	}
	
	public void OnDisable()
	{
		ReturnCoinToPoor();
	}
}
