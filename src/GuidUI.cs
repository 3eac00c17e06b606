/*
 * Runs in-game tutorial prompts. A panel types out a tip one character at a time, shows the
 * pointer or highlight object for the current tutorial type, and can slow game time to a stop.
 * ShowTextPanel pauses the game, records tutorialType and shows that type's tip and objects. While
 * the type is Shoot, Update watches for a horizontal swipe or the A or D key, and EndTowerTutorial
 * then hides everything, stops the slowdown, resumes the game and sets the type back to none. Show
 * steps through ShowMessage instead, and both paths reach ShowContent through ShowTip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class GuidUI : MonoBehaviour
{
	public UITutorialType tutorialType = UITutorialType.none;
	public GameObject rlContent;

	public GameObject textContent;
	public string[] ShowMessage;
	public string shootContent = "这里是射击引导信息";
	public string missileContent = "这里是导弹引导信息";
	public string upgradeContent = "这里是升级引导信息";
	public string bombContent = "这里是炸弹引导信息";
	public string callUltraContent = "点击按钮召唤奥特曼支援。";
	public string slectRoleContent = "点击头像即可召唤对应奥特曼。";
	/// <summary>
	/// Index into ShowMessage; each Show(false) call advances it, and InitShowCount sets it back to
	/// zero.
	/// </summary>
	private int countOfShowTime = 0;
	public UILabel labMsg;
	public GameObject shootTu;
	public GameObject missileTu;
	public GameObject upgradeTu;
	public GameObject bombTu;

	//选择人物
	public GameObject selectRoleTu;
	
	
	// 导弹边界
	public Rect missileRect;
	
	// 遮挡
	public GameObject blackBac;
	
	
	
	// 头像动画
	public TweenPosition iconTp;

	//左头像
	public GameObject RoleIconLeft;

	public GameObject spFinger1;

	public GameObject spFinger2;

	public GameObject WeaponGuid;
	public GameObject Background;

	private string[] talkContent;

	void OnGUI()
	{
		if (tutorialType == UITutorialType.missile)
		{
		}
	}
	
	void Update()
	{
		if (tutorialType == UITutorialType.Shoot)
		{
			SlideMonitor();
		}
	}
	
	Vector2 mouse = Vector2.zero;
	/// <summary>
	/// Swipe state: mouse holds the touch start, with zero meaning no start is recorded yet, and
	/// activeT allows only one tutorial end per gesture until every finger lifts.
	/// </summary>
	bool activeT = false;
	
	private void SlideMonitor()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			EndTowerTutorial();
		}
		else if (Input.GetKeyDown(KeyCode.D))
		{
			EndTowerTutorial();
		}
		
		int count = Input.touchCount;
		if(count == 0)
		{
			mouse = Vector2.zero;
			
			activeT = true;
		}
		else if(count == 1 && activeT == true)
		{
			Touch touch = Input.GetTouch(0);
			
			if(mouse != Vector2.zero)
			{
				
				Vector2 tmpmouse = touch.position;
				
				// Dot of the up vector with the unit move direction. For a start of (100,200) and
				// a current touch of (125,205), the move is (25,5) and the dot is about 0.2.
				float tmpf = Vector2.Dot(mouseUp,(tmpmouse -mouse).normalized);
				
				// A dot between -0.6 and 0.6 means the move is mostly sideways, so a horizontal
				// move of 20 or more in either direction ends the tutorial; the example above
				// passes with 25.
				if(tmpf > -angleValue && tmpf < angleValue)
				{
					if(mouse.x -tmpmouse.x >= length)
					{
						EndTowerTutorial();
						activeT = false;
					}
					else if(tmpmouse.x - mouse.x >= length)
					{
						EndTowerTutorial();
						activeT = false;
					}
				}
				
			}
			else
			{
				mouse = touch.position;
			}
		}
	}
	
	/// <summary>
	/// Directions within about 53 degrees of straight up or down give a dot of 0.6 or more in
	/// magnitude and never count as a swipe.
	/// </summary>
	private float angleValue = 0.6f;
	private Vector2 mouseUp = Vector2.up;
	
	private float length = 20;
	
	public void InitShowCount()
	{
		
		countOfShowTime = 0;
	}

	public void InitHasGuid()
	{
		
	}
	public void Show(bool show)
	{
		
		gameObject.SetActive (true);

		// Once the count passes the last message, the last one repeats. With three messages and a
		// count of 5, index 2 is shown. ShowMessage needs at least one entry here.
		if (countOfShowTime >= ShowMessage.Length) {
			labMsg.text = ShowMessage[ShowMessage.Length-1];
			ShowTip (ShowMessage[ShowMessage.Length-1]);
		} else {
			ShowTip (ShowMessage[countOfShowTime]);
		}

		// A hidden call moves on to the next message and hides both pointers.
		if (!show) {
			countOfShowTime += 1;
			spFinger1.SetActive (false);
			spFinger2.SetActive (false);
		} else {
			if (GameRunUI.instance.pickUpId == 0) {
				spFinger1.SetActive (true);
				spFinger1.transform.localPosition = new Vector3 (238, 360, 0);
			}else if (GameRunUI.instance.pickUpId == 1) {

				WeaponGuid.SetActive (true);
				Background.SetActive (false);
			}
		
		}

		rlContent.SetActive(show);


		if (GameRunUI.instance.pickUpId == 1) {
			RoleIconLeft.SetActive (false);
		}




		if (show)
		{
			// Started by name so that EndTowerTutorial can stop it by the same name.
			StartCoroutine("SlowTimeScale");
		}
	}
	
	/// <summary>
	/// Lowers Time.timeScale by 0.1 per step and sets it to exactly 0 once it drops below 0.1; from
	/// 1 it stops after about ten steps.
	/// </summary>
	IEnumerator SlowTimeScale()
	{
		while (Time.timeScale > 0f)
		{
			Time.timeScale -= 0.1f;
			
			if (Time.timeScale < 0.1f)
			{
				Time.timeScale = 0;
				yield break;
			}
			
			// WaitForSeconds counts scaled time, so the real gaps grow as the scale falls: at 0.5,
			// this wait takes about 0.2 real seconds.
			yield return new WaitForSeconds(0.1f);
		}
		yield return null;
	}
	
	public void EndTowerTutorial()
	{
		blackBac.SetActive(false);
		
		// Stopping the coroutine first keeps it from changing Time.timeScale again after the game
		// resumes.
		StopCoroutine("SlowTimeScale");
		LTUIInterface.instance.ResumeGame();
		
		
		switch (tutorialType)
		{
		case UITutorialType.Shoot:        shootTu.SetActive(false);break;
		case UITutorialType.missile:      missileTu.SetActive(false);break;
		case UITutorialType.bomb:
			bombTu.SetActive(false);
			LTUIInterface.instance.IsTowerTutorial = false;
			break;
		case UITutorialType.upgradeWeapon:upgradeTu.SetActive(false);break;
		case UITutorialType.callUltra:
			spFinger1.SetActive (false);
			spFinger2.SetActive (false);
			break;
		case UITutorialType.slectRole:
			selectRoleTu.SetActive(false);
			break;
		}
		tutorialType = UITutorialType.none;
		
		GameRunUI.instance.ChangeButtonDepth();
		
		rlContent.SetActive(false);
	}
	
	public void ShowTextPanel(UITutorialType type)
	{
		LTUIInterface.instance.PauseGame ();
		tutorialType = type;
		
		GameRunUI.instance.ChangeButtonDepth();
		
		rlContent.SetActive(true);
		
		switch (type)
		{
		case UITutorialType.Shoot:  ShowTip(shootContent); shootTu.SetActive(true); MusicManager.instance.PlayShootGuid(); break;
		case UITutorialType.missile:blackBac.SetActive(true);  ShowTip(missileContent);missileTu.SetActive(true); MusicManager.instance.PlayMissileGuid();  break;
		case UITutorialType.bomb:
			blackBac.SetActive(true);
			ShowTip(bombContent);bombTu.SetActive(true);
			MusicManager.instance.PlaySuperBombGuid();
			break;
		case UITutorialType.upgradeWeapon:   ShowTip(upgradeContent);upgradeTu.SetActive(true);break;
		case UITutorialType.callUltra:
			ShowTip(callUltraContent);
			blackBac.SetActive(true);
			spFinger2.SetActive (true);
			spFinger2.transform.localPosition = new Vector3 (238, 163, 0);
			// ShowTip has just put the text panel at y 426, so this later move is what shifts it
			// out to y 1000 for this type.
			textContent.transform.localPosition = new Vector3 (0, 1000, 0);
			break;
		case UITutorialType.slectRole:
			blackBac.SetActive(true);
			ShowTip(slectRoleContent); 
			textContent.transform.localPosition = new Vector3 (0, 1000, 0);
			break;

		}
	}
	
	public void ShowTip(string tipString)
	{
		// Splits the tip into segments on '_'; "a_b" gives two segments, and each ShowContent run
		// types the segment at conIndex.
		talkContent = tipString.Split('_');
		
		conIndex = 0;
		
		labMsg.text = "";
		textContent.transform.localPosition = new Vector3 (0,426f,0);
		iconTp.ResetToBeginning();
		iconTp.PlayForward();
		StartCoroutine("ShowContent");
	}
	
	IEnumerator ShowContent()
	{
		
		if (conIndex < talkContent.Length)
		{
			char[] cs = (talkContent[conIndex]).ToCharArray();
			for (int i = 0; i < cs.Length; i++)
			{
				// When isBreak is set, the whole segment is shown at once and the flag is cleared.
				if (isBreak)
				{
					isBreak = false;
					labMsg.text = talkContent[conIndex];
					break;
				}
				
				labMsg.text += cs[i];
				
				// The delay per character is scaled by timeScale: 0.1 s at 1 and 0.05 s at 0.5.
				yield return new WaitForSeconds(0.1f * Time.timeScale);
			}
			
			conIndex++;
		}
	}
	
	private bool isBreak = false;
	
	private int conIndex = 0;
}
