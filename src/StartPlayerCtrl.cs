/*
 * Moves a start-scene character along a spline once SetSplineRun hands it a controller, advancing
 * its own play time on each unpaused frame. Touching an object named shoot plays the Start
 * animation with a gunshot, then switches the scene camera's animation.
 */
using UnityEngine;
using System.Collections;

public class StartPlayerCtrl : MonoBehaviour
{
	public bool isGuangTou = false;
	public bool isXiongEr = false;
	private float playTime;
	private bool isPause = false;
	private SplineController splineCtrl;
	private Transform self;
	Animation ani;
	
	void Awake()
	{
		self = transform;
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	public void SetSplineRun(SplineController _splineCtrl)
	{
		splineCtrl = _splineCtrl;
		// ani is fetched only here, so SetSplineRun must run before Update or the shoot trigger
		// plays any animation.
		ani = GetComponentInChildren<Animation>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (splineCtrl != null && !isPause) {
			playTime += Time.deltaTime;
			SplineRun();
		}
	}
	
	void SplineRun()
	{
		transform.position = splineCtrl.GetPointAtTime(playTime);
		if (isGuangTou) {
			self.rotation =  splineCtrl.GetQuaternionAtTime(playTime)*  Quaternion.Euler(0, 0, 0);
		} else {
			// Characters that are not GuangTou ease toward the spline rotation. The Lerp factor
			// Time.deltaTime*80 reaches 1 at a 12.5 ms frame, where it snaps.
			self.rotation = Quaternion.Lerp(self.rotation, splineCtrl.GetQuaternionAtTime(playTime), Time.deltaTime * 80);
		}
		if (isXiongEr) {
			ani.Play("Bear2Run");
		} else {
			ani.Play("Run");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.Equals("shoot")) {
			if (isGuangTou) {
				// Only GuangTou characters stop moving during the shot; the others keep running.
				isPause = true;
			}
			
			StartCoroutine("PlayShoot");
		}
	}
	
	IEnumerator PlayShoot()
	{
		ani.Play("Start");
		yield return new WaitForSeconds(0.8f);
		if (MusicManager.self)
			MusicManager.self.PlayGunShoot();
		// Added to the earlier 0.8 s wait, this spans the full Start clip, so the gunshot sounds
		// 0.8 s in.
		yield return new WaitForSeconds(ani["Start"].length - 0.8f);
		
		isPause = false;
		
		// Expects the parent to carry a StartScene whose camera has a sceneCamera2 clip.
		transform.parent.gameObject.GetComponent<StartScene>().sceneCamera.GetComponent<Animation>().Play("sceneCamera2");
		
		if (PlayerControl.self.IsRoleQiang())
		{
			yield return new WaitForSeconds(0.3f);
			
			gameObject.SetActive(false);
		}
	}
}
