/*
 * Turns player input into gestures for PlayerControl while the game runs. In rope-flap state,
 * mouse or single-touch input drives ropeFlap and the frame ends there. Otherwise WASD keys (not
 * on IPTV) and one-finger swipes map to four directional gestures. A double tap outside the world
 * cup scene uses the helmet prop. Presses on UI buttons are filtered out through
 * CheckUIEventSystem.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// 简单的手势变换动作
public class Scoll : MonoBehaviour {
	
	// 用于计算滑动的角度
	private Vector2 mouse = Vector2.zero;
	private Vector2 mouseUp = Vector2.up;
	/// <summary>
	/// Threshold on the cosine between the swipe and straight up; 0.7 accepts swipes within about
	/// 45 degrees of vertical.
	/// </summary>
	private float angleValue = 0.7f;
	/// <summary>
	/// Minimum travel in screen pixels along the chosen axis before a gesture fires.
	/// </summary>
	private float length = 20;
	/// <summary>
	/// Cleared once a gesture fires and set again only when all fingers lift, so one touch yields
	/// at most one swipe.
	/// </summary>
	private bool active = true;

	//双击
	private float time = 0.5f;
	/// <summary>
	/// Time since the current double-tap attempt began, compared against time.
	/// </summary>
	private float mDeltime = 0f;
	private int mCount = 0;
	/// <summary>
	/// True while one tap is counted and the window is open; while false, IsDoubleKeyDown resets
	/// its counters.
	/// </summary>
	private bool isDoubleState = false;
	Vector2 beginPos;
	Vector2 endPos;


	void Update ()
	{
        if (Master.gameMode == GameMode.伐木模式) return;

		// In 滑雪模式, input is handled only during the guide or the rope tutorial.
		if (Master.gameState == GameState.游戏进行中 && (Master.gameMode != GameMode.滑雪模式 || (PriviVelManager.getInstance ().mInf != null && PriviVelManager.getInstance ().mInf.IsGuide()) || MapManager.Instance.isRunRopeTutorial) )
		{
			if (PlayerControl.self.ropeFlap.isRopeFlap)      // 播放欢快的抓绳运动
			{
				if (Application.isEditor)
				{
					// A fingerId of -1 tests the mouse pointer against UI.
					if (!CheckUIEventSystem(Input.mousePosition, -1))
					{
						if (Input.GetMouseButtonDown(0))
						{
							PlayerControl.self.ropeFlap.isPressed = true;
							PlayerControl.self.ropeFlap.OnStart();
						}
						else if(Input.GetMouseButton(0))
						{
							if (PlayerControl.self.ropeFlap.isPressed)
							{
								PlayerControl.self.ropeFlap.OnStart();
							}
						}
						else
						{
							// In the editor, the pendulum ends on any frame in which the mouse
							// button is not held.
							PlayerControl.self.ropeFlap.OnPendulumEnd(true);
						}
					}
				}
				else
				{
					if (Input.touchCount == 1)
					{
						Touch touch = Input.GetTouch(0);
						if (!CheckUIEventSystem(touch.position, touch.fingerId))
						{
							if (touch.phase == TouchPhase.Began)
							{
								PlayerControl.self.ropeFlap.isPressed = true;
								PlayerControl.self.ropeFlap.OnStart();
							}
							else if (PlayerControl.self.ropeFlap.isPressed)
							{
								PlayerControl.self.ropeFlap.OnStart();
							}
						}
					}
					else
					{
						// On device, any touch count other than exactly one ends the pendulum.
						PlayerControl.self.ropeFlap.OnPendulumEnd(true);
					}
				}
				// Returning here keeps keyboard, swipe and double-tap input inactive while the
				// rope flap runs.
				return;
			}
			if (Master.gameState != GameState.游戏进行中)
				return;
			
			

			if (!GameHelper.IsIptv)//iptv平台 不要键盘控制人物 
			{
				if (Input.GetKeyDown (KeyCode.A)) {
					PlayerControl.self.SetGestureId (Gesture.左滑);
				} else if (Input.GetKeyDown (KeyCode.W)) {
					PlayerControl.self.SetGestureId (Gesture.上滑);
				} else if (Input.GetKeyDown (KeyCode.S)) {
					PlayerControl.self.SetGestureId (Gesture.下滑);
				} else if (Input.GetKeyDown (KeyCode.D)) {
					PlayerControl.self.SetGestureId (Gesture.右滑);
				}
			}

			
			int count = Input.touchCount;
			if (count == 0) {
				// Zero marks "no origin yet"; the next single touch records its position as the
				// swipe origin.
				mouse = Vector2.zero;
				active = true;
			} else if (count == 1 && active) {
				Touch touch = Input.GetTouch (0);
				if (mouse != Vector2.zero) {
					Vector2 newPos = touch.position;
					if (!CheckUIEventSystem(newPos, touch.fingerId))
					{
						// Dotting the unit swipe with up gives the cosine from vertical. Example:
						// from (100,100) to (105,130) gives about 0.99 and a rise of 30 ≥ 20, so
						// 上滑 fires.
						float angle = Vector2.Dot (mouseUp, (newPos - mouse).normalized);
						if (angle >= angleValue) {
							if (newPos.y - mouse.y >= length) {
								PlayerControl.self.SetGestureId (Gesture.上滑);
								active = false;
								return;
							}
						} else if (angle <= -angleValue) {
							if (mouse.y - newPos.y >= length) {
								PlayerControl.self.SetGestureId (Gesture.下滑);
								active = false;
								return;
							}
						} else if (angle > -angleValue && angle < angleValue) {
							if (mouse.x - newPos.x >= length) {
								PlayerControl.self.SetGestureId (Gesture.左滑);
								active = false;
								return;
							}
				
							if (newPos.x - mouse.x >= length) {
								PlayerControl.self.SetGestureId (Gesture.右滑);
								active = false;
								return;
							}
						}
					}
				} else {
					mouse = touch.position;
				}
			}
			// The double-tap check runs every frame here, so its timer keeps counting.
			if (!MapManager.Instance.isWorldCupScene && IsDoubleKeyDown () && Master.gameState == GameState.游戏进行中) {
				if (PriviVelManager.getInstance().mInf != null)
				{
					PriviVelManager.getInstance().mInf.StopHelmetHint();
					PriviVelManager.getInstance().mInf.UseHelmetProp();
				}
			}
		}
	}

	public static bool CheckUIEventSystem(Vector3 screenPos, int fingerId)
	{
		// Only a hit with a Button among its parents counts; other UI under the pointer does not
		// block gameplay input.
		if (EventSystem.current != null 
		    && EventSystem.current.IsPointerOverGameObject(fingerId))
		{
			PointerEventData pointer = new PointerEventData(EventSystem.current);
			pointer.position = screenPos;
			List<RaycastResult> raycastResults = new List<RaycastResult>();
			EventSystem.current.RaycastAll(pointer, raycastResults);
			for(int i = 0; i < raycastResults.Count; i ++)
			{
				if (raycastResults[i].gameObject.GetComponentInParent<Button>())
					return true;
			}
		}
		return false;
	}

	private bool IsDoubleKeyDown()
	{
		// Counters reset unless a first tap is pending, so the window starts at that tap.
		if (!isDoubleState)
		{
			time = 0.5f;
			mDeltime = 0f;
			mCount = 0;
			beginPos = Vector2.zero;
			endPos = Vector2.zero;
		}

		mDeltime += Time.deltaTime;
		if (Input.GetMouseButtonDown (0) && !IsTouchOnUI()) {
			if (mCount == 0) {
				beginPos = Input.mousePosition;
				mCount ++;
			} else if (mCount == 1) {
				endPos = Input.mousePosition;
				mCount ++;
			}
		}

		if (mCount == 2 && mDeltime < time) {
			// Both taps must land within 15 pixels on each axis: (200,300) then (210,305) counts,
			// but (200,300) then (220,300) does not.
			if (Mathf.Abs (endPos.x - beginPos.x) < 15 && Mathf.Abs (endPos.y - beginPos.y) < 15) {
				isDoubleState = false;
				return true;
			} else {
				isDoubleState = false;
				return false;
			}
		} else if (mCount == 1 && mDeltime < time) {
			isDoubleState = true;
			return false;
		} else {
			isDoubleState = false;
			return false;
		}
	}
	
	// 判定触摸点与UI接触
	private bool IsTouchOnUI ()
	{	
		// On touch devices only the first touch, in its Began phase, is tested; otherwise the
		// mouse pointer is.
		if (Input.touchSupported) 
		{
			if (Input.touchCount > 0)
			{
				if (Input.touches[0].phase == TouchPhase.Began) 
				{
					if (EventSystem.current && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
						return true;
				}
			}
			return false;
		} 
		else
		{
			if (EventSystem.current && EventSystem.current.IsPointerOverGameObject())
				return true;
			else
				return false;
		}
	}
}
