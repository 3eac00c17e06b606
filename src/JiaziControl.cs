/*
 * Polls twice a second and keeps the collider a trigger exactly while the player is invincible.
 */
using UnityEngine;

public class JiaziControl : MonoBehaviour {
		private Animation ani;
		private Collider col;
		 
		private void Awake()
		{
			ani = GetComponent<Animation>();
			col = GetComponent<Collider>();
		}

        private void OnEnable()
        {
			
            ani.Play("Idle");
			    InvokeRepeating("CheckPlayerState",0.5f,0.5f);
		}


	void CheckPlayerState()
	{
		col.isTrigger = PlayerControl.self.invincible ;
	}
                        
            	
	void  OnDisable (){
		// Cancelling here stops each re-enable from stacking another repeating invoke.
		CancelInvoke("CheckPlayerState");
	}
	}
