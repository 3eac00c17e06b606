/*
 * Lays out pickups along the spline children of coin, placing one item per point along each
 * spline. Awake sizes the slot arrays from the spline durations. ShowCoins then starts
 * CreateCoins, which fills the points one spline per frame. At each point it picks a special item,
 * a jewel, a fruit, a drop box or a pooled coin, driven by counters on JewelManager that grow
 * every point and reset when their item spawns. OnDisable returns the coins to the pool and
 * destroys the other spawned objects. HideNormalCoins only deactivates the items kept in the slot
 * arrays.
 */
using UnityEngine;
using System.Collections;

public class ObjectUtil : MonoBehaviour
{
	/// <summary>
	/// The children of coin must carry SplineController components. The children of skill serve as
	/// spawn transforms, and other is activated on every enable.
	/// </summary>
	public GameObject coin, other, skill;
	/// <summary>
	/// Awake overwrites this with the total point count, and CreateCoins later reuses it as the
	/// per-spline count.
	/// </summary>
	public int coinCount = 15;
	public int shiftWidth = 15;
	string[] skillTags = {"magnet", "invincible"};
	Transform[] item_pos;
	public GameObject bridge;
	
	private SplineController[] coinControllers;
	private int controllerCount;
	
	/// <summary>
	/// Slots are indexed in spline-then-point order. coins holds only pooled coins, while
	/// normalShowCoins holds whatever object sits at that slot: a coin, jewel, shoes, moon cake or
	/// drop box.
	/// </summary>
	private GameObject[] coins;
	private GameObject[] normalShowCoins;
	
	public bool shiftCoin = false;
	
	public int coinRow = 10;
	public int coinColumn = 3;
	
	private GameObject skillObj;
	private GameObject puzzleObj;
	private GameObject dropBox;
	private bool canCreateJewel = false;//是否可以创建宝石
	private GameObject jewelObj;
	//中秋节活动
	private bool isCompetition = false;//是否是竞赛模式			
	private GameObject moonCakeObj;
	
	private bool isCreateMoonCake = false;//是否創建月餅

    /// <summary>
    /// 鞋子
    /// </summary>
    private bool isCreateShoes = false;

    /// <summary>
    /// 雪人
    /// </summary>
    private bool isCreateSnowMan = false;
    private int m_SnowManId = -1;
    private bool isOpenPlantingTree = false;

    /// <summary>
    /// 水壶
    /// </summary>
    private bool isCreateWater = false;
    private int m_WaterID = -1;

    /// <summary>
    /// 化肥
    /// </summary>
    private bool isCreateFertilize = false;
    private int m_FertilizeID = -1;
    //end
    //新图标显示
    private GameObject pineappleObj;
	private GameObject bananaObj;
	private GameObject lollipopObj;

    private GameObject pineappleObjNew;
    private GameObject strawberryObjNew;
    private GameObject OrangeObjNew;
	
	//红包
	private GameObject redEnvelopeObj;
	
	private GameObject shoesObj;//鞋子

	public string[] activeTrapTags;

    private GameObject objSnowMan;
    private GameObject objWater;
    private GameObject objFertilize;

    void Awake ()
	{
		coinCount = 0;
		controllerCount = coin.transform.childCount;
		
		if (controllerCount > 0) {
			coinControllers = new SplineController[controllerCount];
			for (int i = 0; i < controllerCount; i++) {
				coinControllers[i] = coin.transform.GetChild(i).GetComponent<SplineController>();
				// Each spline contributes floor(Duration) points; durations 5.7 and 3.2 give 5 + 3
				// = 8 slots.
				coinCount += Mathf.FloorToInt(coinControllers[i].Duration);
			}
		}
		
		// CreateCoins fills exactly one index per point in the same order, so both arrays need
		// this total size.
		coins = new GameObject[coinCount];
		normalShowCoins = new GameObject[coinCount];
		
		// item_pos stays null when skill is missing or has no children, yet ShowSkill indexes into
		// it.
		if (skill != null) {
			int new_child_count = skill.transform.childCount;
			if (new_child_count > 0) {
				item_pos = new Transform[new_child_count];
				for (int i=0; i<new_child_count; i++) {
					item_pos[i] = skill.transform.GetChild(i);
				}
			}
		}
	}
	
	public void ShowCoins()
	{
		// Does nothing when coin has no spline children.
		if (controllerCount > 0) {
			StartCoroutine("CreateCoins");
		}
	}
	
	IEnumerator CreateCoins()
	{
        // Decided once per run; JewelManager must report a non-Null item for any jewel to appear.
        canCreateJewel = (JewelManager.instance.GetRandomItem() != JewelType.Null);
		
		int normalShowCoinId = -1;
		if (PriviVelManager.getInstance().mInf != null)
		{
			this.isCompetition = PriviVelManager.getInstance().mInf.IsCompetitionMode2();
			if (PriviVelManager.getInstance().mInf.IsDropBox())
			{
				// Picks one spline whose middle point gets a drop box instead of a coin.
				normalShowCoinId = Random.Range(0, controllerCount);
			}
		}

        // mInf is null-checked here, as in the block above.
        isCreateSnowMan = AssetManager.self.IsCreateSnowMan() && PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsShowSnowMan();
        isCreateWater = AssetManager.self.IsCreateWater() && PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsShowWater();
        isCreateFertilize = AssetManager.self.IsCreateFertilize() && PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsShowFertilize();

        // Water and fertilizer share one flag. When both are enabled only water is tried, because
        // fertilizer sits in the else branch.
        isOpenPlantingTree = isCreateWater || isCreateFertilize;
        if (isCreateSnowMan)
        {
            // Random.Range with ints excludes the upper bound, so each id names one of the
            // splines.
            m_SnowManId = Random.Range(0, controllerCount);
        }
        if (isCreateWater)
        {
            m_WaterID = Random.Range(0, controllerCount);
        }
        if (isCreateFertilize)
        {
            m_FertilizeID = Random.Range(0, controllerCount);
        }
        
        // Requires a MapNode on the same object; the water and fertilizer items are parented to
        // its StartPoint.
        Transform tf_StartPoint = GetComponent<MapNode>().StartPoint;
		
		int coinIndex = 0;
		
		for (int i = 0; i < controllerCount; i++) 
		{
	        SplineController tmpCtrl = coinControllers[i];
			tmpCtrl.Setup(true);
			AbsorbCoinsTrigger absorb = tmpCtrl.GetComponent<AbsorbCoinsTrigger>();
			
			// coinCount is reused as the per-spline count. With a count of 1, the one point sits at 0;
			// with 5, the points sit at 0, 0.25, 0.5, 0.75 and 1.
			coinCount = Mathf.FloorToInt(tmpCtrl.Duration);
			for (int j = 0; j < coinCount; j ++) 
			{
				// randCount falls in [MinCoinCount, MaxCoinCount - 1]; with 10 and 20, a jewel
				// becomes possible once the counter reaches some value from 10 to 19.
				int randCount = Random.Range(JewelManager.instance.MinCoinCount, JewelManager.instance.MaxCoinCount);
				
				bool bPrintJewel = (JewelManager.instance.CoinCount >= randCount);
				
				//是否创建鞋子节点
				if (PriviVelManager.getInstance().mInf != null)
				{
                    // Re-evaluated at every point, but only while mInf exists; otherwise the
                    // previous value stays.
                    isCreateShoes = AssetManager.self.CanCreateShoesObj() && PriviVelManager.getInstance().mInf.IsCurShoesCanShowOnce();
				}
				
				//菠萝
				int pineAppleCount = Random.Range(JewelManager.instance.minPineapple, JewelManager.instance.maxPineapple);
				//香蕉
				int bananaCount = Random.Range(JewelManager.instance.minBanana, JewelManager.instance.maxBanana);
				//棒棒糖
				int lollipopCount = Random.Range(JewelManager.instance.minLollipop, JewelManager.instance.maxLollipop);
				
				bool bShowPineapple = (JewelManager.instance.PineappleCount >= pineAppleCount);
				bool bShowBanana = (JewelManager.instance.BananaCount >= bananaCount);
				bool bShowLollipop = (JewelManager.instance.LollipopCount >= lollipopCount);
				
				// The new fruits use fixed static thresholds instead of random ones.
				bool bShowPineAppleNew = (JewelManager.instance.PineAppleCountNew >= JewelManager.pineAppleCountNew);
				bool bShowStrawBerryNew = (JewelManager.instance.StrawBerryCountNew >= JewelManager.strawBerryCountNew);
				bool bShowOrangeNew = (JewelManager.instance.orangeCountNew >= JewelManager.OrangeCountNew);

				// Each point gets at most one item from this chain, in priority order: moon cake,
				// shoes, jewel, the three fruits, then the three new fruits. Only when none
				// applies does the else branch place planting items, a drop box or a coin.
				if (isCreateMoonCake)
				{//月饼生成
					moonCakeObj = AssetManager.self.createMoonCakeObj();
					moonCakeObj.transform.position = tmpCtrl.GetPointAtPercent ((float)j / Mathf.Max(1, coinCount - 1));
					moonCakeObj.transform.parent = gameObject.transform;
					
					normalShowCoins[coinIndex] = moonCakeObj;
				}
				else if (isCreateShoes)
				{//鞋子生成
					shoesObj = AssetManager.self.createShoesObj();
					shoesObj.transform.position = tmpCtrl.GetPointAtPercent ((float)j / Mathf.Max(1, coinCount - 1));
					shoesObj.transform.parent = gameObject.transform;
					
					normalShowCoins[coinIndex] = shoesObj;
				}
				else if (canCreateJewel && bPrintJewel)
				{					
					// The counter restarts here; the increment at the end of the point makes it 1
					// again.
					JewelManager.instance.CoinCount = 0;
					jewelObj = AssetManager.self.createJewelObj();
					jewelObj.transform.position = tmpCtrl.GetPointAtPercent ((float)j / Mathf.Max(1, coinCount - 1));
					
					normalShowCoins[coinIndex] = jewelObj;
				}
				//菠萝
				else if (bShowPineapple)
				{
					JewelManager.instance.PineappleCount = 0;
					// Fruits are not recorded in normalShowCoins, so their slot stays empty and
					// HideNormalCoins leaves them visible. Each fruit field keeps only the latest
					// object.
					pineappleObj = AssetManager.self.CreatePineappleObj();
					pineappleObj.transform.position = tmpCtrl.GetPointAtPercent ((float)j / Mathf.Max(1, coinCount - 1));
					pineappleObj.transform.parent = gameObject.transform;
				}
				//香蕉
				else if (bShowBanana)
				{
					JewelManager.instance.BananaCount = 0;
					bananaObj = AssetManager.self.CreateBananaObj();
					bananaObj.transform.position = tmpCtrl.GetPointAtPercent((float)j/Mathf.Max(1, coinCount-1));
					bananaObj.transform.parent = gameObject.transform;
				}
				//棒棒糖
				else if (bShowLollipop)
				{
					JewelManager.instance.LollipopCount = 0;
					lollipopObj = AssetManager.self.CreateLollipop();
					lollipopObj.transform.position = tmpCtrl.GetPointAtPercent ((float)j/Mathf.Max(1, coinCount-1));
					lollipopObj.transform.parent = gameObject.transform;
				}
				//新菠蘿
				else if (bShowPineAppleNew)
				{
                    JewelManager.instance.PineAppleCountNew = 0;
					pineappleObjNew = AssetManager.self.CreatePineappleObjNew();
                    pineappleObjNew.transform.position = tmpCtrl.GetPointAtPercent((float)j / Mathf.Max(1, coinCount - 1));
					pineappleObjNew.transform.parent = gameObject.transform;
				}
				//新草莓
				else if (bShowStrawBerryNew)
				{
					JewelManager.instance.StrawBerryCountNew = 0;
					strawberryObjNew = AssetManager.self.CreateStrawBerryNew();
					strawberryObjNew.transform.position = tmpCtrl.GetPointAtPercent ((float)j/Mathf.Max(1, coinCount-1));
					strawberryObjNew.transform.parent = gameObject.transform;
				}
				//新橙子
				else if (bShowOrangeNew)
				{
					JewelManager.instance.orangeCountNew = 0;
					OrangeObjNew = AssetManager.self.CreateOrangeObjNew();
					OrangeObjNew.transform.position = tmpCtrl.GetPointAtPercent ((float)j/Mathf.Max(1, coinCount-1));
					OrangeObjNew.transform.parent = gameObject.transform;
				}
				else
				{
                    // While a snowman is still pending, the planting branch is skipped. After it
                    // spawns, later splines may still get water or fertilizer.
                    if (isCreateSnowMan)
                    {
                        // The snowman appears only at the first point of the chosen spline. If a
                        // higher-priority item took that point, no snowman appears in this run.
                        if (m_SnowManId == i && j == 0)
                        {
                            Debug.LogError("创建雪人");
                            objSnowMan = AssetManager.self.CreateSnowMan();
                            objSnowMan.transform.position = tmpCtrl.GetPointAtPercent((float)j / Mathf.Max(1, coinCount - 1));
                            objSnowMan.transform.parent = gameObject.transform;
                            objSnowMan.transform.localRotation = Quaternion.Euler(0, 0, 0);
                            isCreateSnowMan = false;
                        }
                    }
                    else if (isOpenPlantingTree)
                    {
                        if (isCreateWater)
                        {
                            if (m_WaterID == i && j == 0)
                            {
                                Debug.LogError("创建水壶");
                                objWater = AssetManager.self.CreateWater();
                                objWater.transform.position = tmpCtrl.GetPointAtPercent((float)j / Mathf.Max(1, coinCount - 1));
                                // Parented to the map's StartPoint rather than to this object.
                                objWater.transform.parent = tf_StartPoint;
                                objWater.transform.localRotation = Quaternion.Euler(0, 0, 0);
                                isOpenPlantingTree = false;
                            }
                        }
                        else if (isCreateFertilize)
                        {
                            if (m_FertilizeID == i && j == 0)
                            {
                                HowinLog.Error(new object[] { "创建化肥" });
                                objFertilize = AssetManager.self.CreateFertilize();
                                objFertilize.transform.position = tmpCtrl.GetPointAtPercent((float)j / Mathf.Max(1, coinCount - 1));
                                objFertilize.transform.parent = tf_StartPoint;
                                objFertilize.transform.localRotation = transform.localRotation;
                                isOpenPlantingTree = false;
                            }
                        }
                    }
					// This check runs even when a snowman or planting item was placed, so that
					// point still gets a coin or drop box. With coinCount 5, j = 2 gives percent
					// 0.5, the middle.
					if (normalShowCoinId == i && j == coinCount / 2)
					{
						dropBox = AssetManager.self.CreatePuzzle();
						dropBox.SetActiveRecursively(true);
						dropBox.transform.rotation = Quaternion.Euler(0, 0, 0);
						dropBox.transform.position = tmpCtrl.GetPointAtPercent ((float)j / Mathf.Max(1, coinCount - 1));
						
						normalShowCoins[coinIndex] = dropBox;
					}
					else
					{
						// The coin comes from the AssetManager pool and is oriented along the
						// spline at its point.
						coins[coinIndex] = AssetManager.self.GetCoin();
						coins[coinIndex].transform.rotation = tmpCtrl.GetQuaternionAtPercent ((float)j / Mathf.Max(1, coinCount - 1));
						coins[coinIndex].transform.position = tmpCtrl.GetPointAtPercent ((float)j / Mathf.Max(1, coinCount - 1));
						
						normalShowCoins[coinIndex] = coins[coinIndex];
						
						// Splines with an AbsorbCoinsTrigger get each of their coins registered
						// with it.
						if (absorb != null)
							absorb.AddCoins(coins[coinIndex].GetComponent<Coins>());
					}
				}
				// The index advances at every point, even where a fruit left the slot empty,
				// keeping the slots aligned with the point order.
				coinIndex++;
				// Every counter grows once per point, whichever item spawned, so each item's
				// spacing is counted in points.
				JewelManager.instance.CoinCount++;
				JewelManager.instance.PineAppleCountNew++;
				JewelManager.instance.StrawBerryCountNew++;
				JewelManager.instance.orangeCountNew++;
				JewelManager.instance.PineappleCount++;
				JewelManager.instance.BananaCount++;
				JewelManager.instance.LollipopCount++;
                JewelManager.instance.RedEnvelopeCount++;
			}
			// Yields after each spline, spreading the creation over frames.
			yield return 1;
		}
	}
	
	public void ShowSkill(bool show)
	{
		if (show && PriviVelManager.getInstance().mInf != null)
		{
			// Picks a random skill tag and a random spawn transform. item_pos must be non-null
			// here.
			string tagSkillKey = skillTags[Random.Range(0, skillTags.Length)];
			Transform tran = item_pos[Random.Range(0, item_pos.Length)];
			skillObj = PriviVelManager.getInstance().mInf.GetSkill(tagSkillKey);
			skillObj.transform.rotation = tran.rotation;
			skillObj.transform.position = tran.position;
			skillObj.SetActive(true);
		}
	}
	
	public void ShowPuzzle()
	{
		if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsCreatePuzzle())
		{
			puzzleObj = AssetManager.self.CreatePuzzle();
			Transform tran = gameObject.GetComponent<MapNode>().StartPoint;
			// The puzzle is placed 10 units along StartPoint's up axis.
			puzzleObj.transform.position = tran.position + tran.transform.up * 10;
		}
	}
	
	//实验 掉宝物箱
	public void ShowItemDrap()
	{
		// Only checks the conditions for a drop box; no object is created here.
		if (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsDropBox())
		{

		}
	}
	
	void OnDrawGizmosSelected()
	{
		// In the editor Awake may not have run, so the controller list is rebuilt before drawing.
		controllerCount = coin.transform.childCount;
		if (controllerCount > 0) {
			coinControllers = new SplineController[controllerCount];
			for (int i = 0; i < controllerCount; i++) {
				coinControllers[i] = coin.transform.GetChild(i).GetComponent<SplineController>();
			}
		}
		
		SplineController tmpCtrl = null;
		// Visualize the running path
		for (int i = 0; i < controllerCount; i ++) {
			tmpCtrl = coinControllers[i];
			
			if (tmpCtrl) {
				tmpCtrl.Setup(true);
				int count = Mathf.FloorToInt(tmpCtrl.Duration);
				for (int j = 0; j < count; j ++) {
					// Uses the same spacing as CreateCoins, so the icons mark where coins will
					// appear.
					float percent = j * 1.0f / Mathf.Max(1, count - 1);
					Vector3 point = tmpCtrl.GetPointAtPercent(percent);
					Gizmos.DrawIcon(point, "coin.png");
				}
			}
		}
	}
	
	void OnEnable()
	{
		if (other != null) {
			other.SetActive(true);
		}
	}

	void OnDisable()
	{
		for (int i = 0; i < coins.Length; i++)
		{
			// Non-coin slot objects are destroyed, while coins go back to the pool. This relies on
			// both arrays sharing the length set in Awake.
			if (normalShowCoins[i] != null && normalShowCoins[i] != coins[i])
				Destroy(normalShowCoins[i]);
			normalShowCoins[i] = null;
			if (coins[i] != null)
			{
				AssetManager.self.PutbackCoin(coins[i]);
				coins[i] = null;
			}
		}
		
		if (skillObj != null)
		{
			Destroy(skillObj);
			skillObj = null;
		}
		if (dropBox != null)
			Destroy (dropBox);
		// Cleared so a later disable does not destroy it again.
		dropBox = null;
		if (puzzleObj != null)
			Destroy (puzzleObj);
		puzzleObj = null;
		if (jewelObj != null)
			Destroy (jewelObj);
		jewelObj = null;
		if (moonCakeObj != null)
			Destroy (moonCakeObj);
		moonCakeObj = null;
		// These fields keep only the most recently created object of each kind.
		if (shoesObj != null) Destroy (shoesObj);
		if (pineappleObj != null) Destroy (pineappleObj);
		if (bananaObj != null) Destroy (bananaObj);
		if (lollipopObj != null) Destroy (lollipopObj);
		if (pineappleObjNew != null) Destroy (pineappleObjNew);
		if (strawberryObjNew != null) Destroy (strawberryObjNew);
		if (OrangeObjNew != null) Destroy (OrangeObjNew);
		if (objSnowMan != null) Destroy (objSnowMan);
		if (objWater != null) Destroy (objWater);
		if (objFertilize != null) Destroy (objFertilize);
	}
	
	public void HideNormalCoins()
	{
		// Only deactivates the objects held in the slots; fruits and planting items are not in
		// this array.
		if (normalShowCoins != null) {
			for (int i = 0; i < normalShowCoins.Length; i++)
			{
				if (normalShowCoins[i] != null)
				{
                    normalShowCoins[i].SetActive(false);
				}
			}
		}
	}
}
