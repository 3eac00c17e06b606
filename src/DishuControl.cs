/*
 * Plays an active animation while the player is within a range that grows with play time, and the
 * idle animation otherwise. Its collider turns into a trigger while the player is invincible or
 * the game is won. SetTrigger locks the collider as a trigger until the object is re-enabled.
 */
using UnityEngine;
using System.Collections;

public class DishuControl : MonoBehaviour {
		private bool active;
		public Animation ani;
		public string ani1;
		public string ani2;
		public float activeDis = 1000;
		private Collider col;
		private Transform self;
		 
		private bool isTriggered;
        private void Awake()
        {
			col = GetComponent<Collider>();
			self = transform;
		}

        private void OnEnable()
        {
			// OnEnable resets the latch and the idle clip, so the object can be disabled and
			// enabled again for reuse.
			active = false;
			ani.Play(ani1);
			isTriggered = false;
		}

        private void Update()
        {
			if(Master.gameState != GameState.win && Master.gameState != GameState.start)
			{
				// The range scales by 1 + playTime·0.005. For example, playTime 200 doubles
				// activeDis.
				if(Vector3.Distance(self.position , PlayerControl.self.tr.position) < activeDis * (1 + PlayerControl.self.playTime * 0.005f))
				{
					// The null check skips the coroutine when the component has no clip named
					// ani2.
					if(ani[ani2] != null)
						StartCoroutine("Active");
				}
				else
				{
					if(ani[ani1] != null)
						ani.Play(ani1);
				}
			}

            // Once SetTrigger has latched, the collider is no longer tied to the invincibility
            // state.
            if (!isTriggered)
            {
                if (PlayerControl.self.invincible || Master.gameState == GameState.win)
                    col.isTrigger = true;//无敌状态
                else
                    col.isTrigger = false;
            }
		}

		IEnumerator Active()
		{
			ani.Play(ani2);
			yield return new WaitForSeconds(ani[ani2].length);
		}

		/// <summary>
		/// 用于无敌状态下解除碰撞
		/// </summary>
		public void SetTrigger()
		{
			col.isTrigger = true;
			isTriggered = true;
		}
	}
