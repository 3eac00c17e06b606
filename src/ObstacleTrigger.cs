/*
 * Makes the collider a trigger while the player is invincible or the game is won. SetTrigger can
 * lock it as a trigger until the next enable.
 */
using UnityEngine;

public class ObstacleTrigger : MonoBehaviour {

		private Collider col;
		private bool isTriggered;
        private void Awake()
        {
			col = GetComponent<Collider>();
		}

		private void OnEnable()
        {
			// Each enable starts solid and unlatched, so a reused obstacle blocks again.
			col.isTrigger = false;
			isTriggered = false;
		}

        private void Update()
        {
            if (!isTriggered)
            {
                if (PlayerControl.self.invincible || Master.gameState == GameState.win)
                    col.isTrigger = true;//无敌状态
                else
                    col.isTrigger = false;
            }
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
