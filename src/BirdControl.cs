/*
 * Flies a bird forward with a sine bob once the player is near, and while the game runs attaches a
 * pooled model as its child. Awake records the start local position, which OnEnable and Reset
 * restore. Update fetches the model when none is attached, then moves the bird only inside the
 * squared range. RecycleChild hands the model back to the pool.
 */
using UnityEngine;

public class BirdControl : MonoBehaviour {
	float time;
	Vector3 initLocation;
	Transform self;
	public float speed = 100f;
	public float activeDis = 500f;

	float sqrtActiveDis;

	#region prefab模型绑定
	public string modelNameInSpawnManager;
	public Vector3 modelPos;
	public Vector3 modelRot;
	public Vector3 modelScale;
	#endregion

	GameObject child;


	#region Editor

	[ContextMenu ("自动删除child")]
	public void DoAutoDestroy ()
	{
		while (transform.childCount > 0 && transform.GetChild (0) != null) {
			DestroyImmediate (transform.GetChild (0).gameObject);
		}
	}

	#endregion

	#region 生成
	public void RecycleChild ()
	{
		if (child != null) {
			SpawnManager.Instance.PutbackSpawnObject (child);
			// Clearing the reference lets Update fetch a fresh model on the next running frame.
			child = null;
		}
	}
	#endregion

	void Awake ()
	{
		self = transform;
		initLocation = new Vector3 (self.localPosition.x, self.localPosition.y, self.localPosition.z);
		// Holds the square of activeDis for the SqrMagnitude test, e.g. 500 gives 250000; later
		// edits to activeDis are ignored.
		sqrtActiveDis = activeDis * activeDis;
	}

	void OnEnable() {
		self.localPosition = initLocation;
	}

	public void Reset ()
	{
		self.localPosition = initLocation;
	}

	void Start () {
		// Both arguments are ints, so the start phase is a whole number from 0 to 9.
		time = Random.Range (0, 10);
	}
	
	void Update () {
		if (PlayerControl.self == null)
			return;

		if (self == null)
			return;


		if (Master.gameState == GameState.Run) {
			if (child == null) {
				child = SpawnManager.Instance.GetSpawnObjectByPrefab (
					SpawnManager.Instance.GetBuildPrefab(modelNameInSpawnManager), false);
	
				child.transform.parent = self;
				child.transform.localPosition = modelPos;
				child.transform.localEulerAngles = modelRot;
				child.transform.localScale = modelScale;
				// The pooled model is parented, posed and shown.
				child.SetActive (true);
			}
		} 

		if (Vector3.SqrMagnitude (self.position - PlayerControl.self.tr.position) < sqrtActiveDis) {
			time += Time.deltaTime;
			self.Translate (self.forward * Time.deltaTime * speed, Space.World);
			// Each frame adds Sin(time * 4), between -1 and 1, along up.
			self.Translate (self.up * Mathf.Sin (time * 4), Space.World);
		}
	}
}
