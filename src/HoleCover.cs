/*
 * Shows this cover only while PlayerControl.self.invincible is true. Each frame its collider and
 * renderer follow that flag. While it is shown, the texture scrolls and the tint alpha pulses.
 */
using UnityEngine;

public class HoleCover : MonoBehaviour {
	
	Collider col;
	
	float speed = 1f;
	private float timeElapsed = 0;
	
	float timeElapsedLast = 0;
	float percent = 0.3f;
	float offY;
	private int flashFrame = 0;
	
	private Renderer m_renderer;
	
	void Awake()
	{
		m_renderer = GetComponent<Renderer>();
		col = GetComponent<Collider>();
	}

	void Start()
	{
		m_renderer.material.SetColor("_TintColor", new Color(.5f,.5f, .5f, 1));
	}
	
	void Update()
	{
		if(!PlayerControl.self.invincible)
		{
			col.enabled = false;
			m_renderer.enabled = false;
			flashFrame = 0;
		}
		else
		{
			col.enabled = true;
			m_renderer.enabled = true;
			
			offY += Time.deltaTime * 0.4f;
			// Wraps the scroll offset back into the 0..1 range.
			if (offY > 1) offY--;
			m_renderer.material.mainTextureOffset = new Vector2(0, offY);
			
	        timeElapsed += Time.deltaTime * speed;
	
	        if (timeElapsed > 1.0f)
	            timeElapsed -= 1.0f;
	
	        // Alpha is sin(pi*t)*0.3 with t cycling over 0..1. It rises from 0 to 0.3 at t=0.5 and
	        // falls back, one pulse per second at speed 1.
	        m_renderer.material.SetColor("_TintColor", new Color(.5f, .5f, .5f, Mathf.Sin(Mathf.PI * timeElapsed ) * percent));
		}
	}
}
