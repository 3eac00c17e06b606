/*
 * Trigger item that lazily spawns a pooled model as its child and shows the model and its collider
 * only near the player. On player contact it recycles the model, saves and zeroes the player's
 * speed, and enters the world cup scene. After a contact, Update spawns nothing more until Reset
 * sets active again.
 */
using UnityEngine;

public class BallControl : ItemControl
{
	public string modelNameInSpawnManager;
	public Vector3 modelPos;
	public Vector3 modelRot;
	public Vector3 modelScale = Vector3.one;    //默认输入scale为1
	private GameObject child;

	public enum BallSceneMode
	{
		撞飞足球模式,
			带球过人模式
	}
	
	public BallSceneMode mode;
	
	private Collider col;

	private float curSqrtDis;

	public override void Awake ()
	{
		base.Awake ();
		col = GetComponent<Collider>();
	}
	
	void OnTriggerEnter(Collider other)
	{
        if (active  && other.CompareTag("Player"))
        {	
            // In 赶猪模式 contact is ignored, and the item stays active.
            if (Master.gameMode == GameMode.赶猪模式) return;
			RecycleChild();
			active = false;
			// The player's speed is handed to MapManager before it is zeroed.
			MapManager.Instance.SetTempPlayerSpeed(PlayerControl.self.curSpeed);
			PlayerControl.self.curSpeed = 0;
			// The mode field picks the scene variant: only 撞飞足球模式 sets isHitBallMode.
			MapManager.Instance.isHitBallMode = mode == BallSceneMode.撞飞足球模式;
			if (GameHelper.isGame)
			{
				WhiteScreenUI.Show(MapManager.Instance.EnterWorldCupScene, null);
			}
			else
			{
				MapManager.Instance.EnterWorldCupScene();
			}
		}

		
	}

	public void RecycleChild ()
	{
		if (child != null) {
			SpawnManager.Instance.PutbackSpawnObject(child);
			child = null;
		}
	}
	
	void OnEnable()
	{	
		Reset ();
	}
	
	void Update()
	{
		if (Master.gameState == GameState.游戏进行中 && !MapManager.Instance.PauseBuildLogic(self.position) && active)
		{
			if ( child == null)
			{
				// The model is spawned hidden; the distance check below sets its visibility in the
				// same frame.
				child = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(modelNameInSpawnManager), false);
				child.transform.parent = self;
				child.transform.localPosition = modelPos;
				child.transform.localEulerAngles = modelRot;
                child.transform.localScale =  modelScale;
				child.SetActive(false);
			}
			if (child == null)
			{
				// If spawning gave no object, the collider stays off, so no contact can happen.
				col.enabled = false;
			}
			else
			{
				// The trigger follows the model's visibility, so contact only counts while the
				// model is shown.
				col.enabled = child.activeSelf;
			}
		}
		if (Master.gameState == GameState.游戏进行中 && child != null )
		{
			curSqrtDis = Vector3.SqrMagnitude (self.position - PlayerControl.self.tr.position);
			// Both sides are squared: with distance 300, sqrtDistance is 90000, so the model shows
			// within 300 units.
			if(curSqrtDis > sqrtDistance)
			{
				child.SetActive(false);
			}
			else
			{
				child.SetActive(true);
			}
		}
		
	}
}
