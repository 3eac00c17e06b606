/*
 * Shows the loading screen before a PK match: both role portraits with combat values, a spinner, a
 * percentage and a timed intro of particles and sounds. Show opens the pooled panel and calls init
 * on the instance set in Awake. init plays the portrait tweens, and DelayLoading then waits for
 * the left tween's delay plus delayTime before letting Update advance progress. The displayed
 * progress is the larger of a slow fake counter and the real level load progress from
 * LTUIInterface, and LoadFinish hides the panel and initialises the "GAME" pool.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;

public class PKLoadingPanel : MonoBehaviour
{
    public static PKLoadingPanel instance;

    public const string c_name = "PKLoadingPanel";
    public float hitSoundTime =.5f;
    public float drumSoundTime = .5f;
    public Text m_percent;
    public string m_percentStr;
    [DortanorInspectorLabel("玩家战斗力")]
    public Text userFightValue;
    [DortanorInspectorLabel("AI战斗力")]
    public Text aiFightValue;
    public ParticleSystem particle;
    public GameObject jueseLeft;
    public GameObject jueseRight;
    const string roleImage = "UI_PK_juese";
    public Transform spinObj;
    [HideInInspector]
    public float DelayTimeAll;
    private float uptime;
    private float targetProgress;
    private bool startLoading = false;
    public float delayTime=1;
    private bool isGameBackUI = false;
    private bool isGameBackUITip = false;
    public float delayReleaseParticle=0f;
    public void Awake()
    {
        instance = this;
    }
	public static void Show()
    {
        GameHelper.ShowPanelPoor(UIManager.instance, c_name);
        instance.init();
	}
    void init()
    {
        particle.gameObject.SetActive(false);
        isGameBackUI = true;
        isGameBackUITip = true;
        StartCoroutine(DelayLoading());
        MusicManager.instance.StopBGM();
        SetRoleImage();
        ShowFightValue();
    }
    void ShowFightValue()
    {
        RoleAttr AIattr = RoleManager.instance.getRoleAttr(DataSaveManger.instance.GetVal(GameData_Type.PK_AIID));
        // The AI uses its saved ID at the challenge AI level, while the player uses the selected
        // role index at that role's own level.
        aiFightValue.text = AIattr.getFightingValueDataByLevel(ChallengeManager.AILevel).ToString();
        RoleAttr userAttr = RoleManager.instance.getRoleAttrsByItemIDByIndex(ChallengeManager.SelectRoleIndex);
        userFightValue.text = userAttr.getFightingValueDataByLevel(GameHelper.getLevel(userAttr)).ToString();
    }
    public void ShowParticle() 
    {
        StartCoroutine(PlayParticle());
    }
    void SetRoleImage()
    {
        RoleAttr AIattr = RoleManager.instance.getRoleAttr(DataSaveManger.instance.GetVal(GameData_Type.PK_AIID));
        GameHelper.SetSpriteCustom(jueseRight.GetComponent<Image>(), GetRoleImageName(AIattr));

        // The player's portrait comes from the saved current role, not from the selected role
        // index used for the combat value.
        RoleAttr userAttr = RoleManager.instance.getRoleAttr(GameDataManager.getVali(G_DataType.CURRENTROLE));
        GameHelper.SetSpriteCustom(jueseLeft.GetComponent<Image>(), GetRoleImageName(userAttr));
    }
    string GetRoleImageName(RoleAttr _roleAttr) 
    {
        string imageRoleName = null;
        // Maps role item IDs 100 to 105 onto image suffixes 1 to 6, so 102 gives "UI_PK_juese3";
        // any other ID returns null.
        switch (_roleAttr.itemID)
        {
            case 100:
                imageRoleName = roleImage + 1;
                break;
            case 101:
                imageRoleName = roleImage + 2;
                break;
            case 102:
                imageRoleName = roleImage + 3;
                break;
            case 103:
                imageRoleName = roleImage + 4;
                break;
            case 104:
                imageRoleName = roleImage + 5;
                break;
            case 105:
                imageRoleName = roleImage + 6;
                break;
        }
        return imageRoleName;
    }
	public static void  LoadFinish(){
        GameHelper.HidePanelPoor(UIManager.instance, c_name, true);
        GameHelper.initPoor(UIManager.instance, "GAME");
	}

	private void OnEnable(){
		// Progress stays frozen at 0% until DelayLoading sets startLoading.
		startLoading=false;
        SetProgress(0, true);
        uptime = targetProgress = 0f;
	}
	// Use this for initialization
	void Start () {
        
		uptime = 0f;
        
	}
    IEnumerator DelayLoading()
    {

        jueseLeft.GetComponent<DOTweenAnimation>().DOPlay();
        jueseRight.GetComponent<DOTweenAnimation>().DOPlay();
        // For example, a left tween delay of 0.3 with delayTime 1 waits 1.3 seconds; only the left
        // tween's delay is read.
        DelayTimeAll = jueseLeft.GetComponent<DOTweenAnimation>().delay + delayTime;
        yield return new WaitForSeconds(DelayTimeAll);
        startLoading = true;
    }
    /// <summary>
    /// 播放粒子
    /// </summary>
    /// <returns></returns>
    IEnumerator PlayParticle()
    {
        // With the default times, the three sounds play 0, 0.5 and 1.0 seconds after
        // delayReleaseParticle has passed, and the particle starts with the first.
        yield return new WaitForSeconds(delayReleaseParticle);
        MusicManager.instance.PKLoading1();//开场瞎乱按
        particle.gameObject.SetActive(true);
        yield return new WaitForSeconds(hitSoundTime);
        MusicManager.instance.PKLoading2();//开场出拳声
        yield return new WaitForSeconds(drumSoundTime);
        MusicManager.instance.PKLoading3();//开场鼓掌声
    }
	// Update is called once per frame
	void Update () {
		if (startLoading) {
            // Spins clockwise at 1000 degrees per second.
            spinObj.Rotate(new Vector3(0, 0, -Time.deltaTime * 1000));
			// On the first frame after loading starts, isGameBackUI makes the real progress count
			// as 0, and it is then cleared. For example, a fake counter at 0.2 and real progress
			// of 0.1 show 20%.
			targetProgress = Mathf.Clamp01(Mathf.Max(uptime, isGameBackUI ? 0f : LTUIInterface.instance.GetLevelLoadProgress()));
            if (isGameBackUI) isGameBackUI = false;
			// The fake counter grows by 0.05 per second until it reaches 0.8, which takes about 16
			// seconds, so only real progress can carry the bar past 80%.
			if (uptime < 0.8f) {
				uptime += Time.deltaTime * 0.05f;
			}
            SetProgress(targetProgress, true);
		}
	}

    private void OnDisable()
    {
        isGameBackUITip = false;
        isGameBackUI = false;
        uptime = 0f;
    }

	public void SetProgress(float p, bool show = false)
	{  
        // p is rounded to two decimals and scaled to a whole percent before being formatted into
        // m_percentStr, so 0.456 becomes 46.
        m_percent.text = string.Format(m_percentStr, Convert.ToInt32(Math.Round(p, 2) * 100));
	}
}
