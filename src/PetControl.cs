/*
 * Drives a pet's Animation every frame. It plays Run, and after five seconds of running it may
 * pause on the Idle clip before crossfading back to Run. It deactivates itself once the game state
 * reaches End.
 */
using UnityEngine;
using System.Collections;

public class PetControl : MonoBehaviour {


	float upTime = 0;

	Animation ani;

	bool canPlayRun = true;

	void Awake()
	{
		ani = GetComponent<Animation>();
	}

	public void Jump()
	{
		if(ani["Jump"] != null)ani.Play("Jump");
	}

	IEnumerator PlayJump()
	{
		ani.Play("Jump");
		yield return new WaitForSeconds(ani["Jump"].length);
	}

	void Update () {

		if(Master.gameState==GameState.End)
		{
			gameObject.SetActive(false);
		}

		Run();
	}
	
	public void Run()
	{
		upTime+=Time.deltaTime;
		if(canPlayRun)
		{
			ani.Play("Run");
		}

		// Idle lasts its own clip length past the five-second mark, so the reset here ends the
		// pause and restarts the run cycle.
		if(upTime > 5 + ani["Idle"].length)
		{
			upTime = 0;
			ani.CrossFade("Run");
			canPlayRun = true;
		}
		else if(upTime >5)
		{
			// Random.Range(0,100) returns 0 to 99, so 49 of 100 rolls switch to Idle and the rest
			// restart the five-second count while running.
			if(Random.Range(0,100) > 50)
			{
				canPlayRun = false;
				ani.Play("Idle");
			}
			else
			{
				if(canPlayRun)upTime = 0;
			}
		}
	}

	public void Slide()
	{
		if(ani["Jump"] != null)ani.Play("Jump");
	}

}
