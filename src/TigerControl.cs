/*
 * A tiger obstacle whose model comes from the SpawnManager pool inactive and is shown only while
 * the player is within sqrtDistance. The collider follows the model's active state. UpdateItem
 * runs every frame whatever the game state.
 */
using UnityEngine;

public class TigerControl : ItemControl {
    public GameObject tiger;
    public string modelNameInSpawnManager = "";
    public Vector3 modelPos;
    public Vector3 modelRot;
    public Vector3 modelScale;
    //在编辑器中反序列化OBJ信息并删除child
    [ContextMenu("自动生成参数并删除child")]
    public void DoAutoCreateInfoInEdit()
    {
        // Captures the tiger child's local pose and name, then destroys it so Update rebuilds it
        // from the pool.
        if (tiger != null)
        {
            modelPos = tiger.transform.localPosition;
            modelRot = tiger.transform.localEulerAngles;
            modelScale = tiger.transform.localScale;
            modelNameInSpawnManager = tiger.name;
            DestroyImmediate(tiger);
        }
    }


    private GameObject child;
    private Collider col;

    public override void Awake()
    {
        base.Awake();
        col = GetComponent<Collider>();
    }

    void OnCollisionEnter()
    {
    }

    float curSqrtDis;
    public void RecycleChild()
    {
        if (child != null)
        {
            SpawnManager.Instance.PutbackSpawnObject(child);
            child = null;
        }
    }
    void OnEnable()
    {
        Reset();
    }
	void Update () {
        if (Master.gameState == GameState.START && !MapManager.Instance.PauseBuildLogic(self.position))
        {
            if (child == null)
            {
                child = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(modelNameInSpawnManager), false);//共用一个预设对象
                child.transform.parent = self;
                child.transform.localPosition = modelPos;
                child.transform.localEulerAngles = modelRot;
                child.transform.localScale = modelScale;
                // The model starts hidden, and the distance check below decides when it appears.
                child.SetActive(false);
            }
            if (child == null)
            {
                col.enabled = false; // 通过这种方式务必不同时设置col.isTrigger，否则在引导线模式下会出错
            }
            else
            {
                // The collider copies the model's state before this frame's distance check, so it
                // follows visibility one frame late: on the frame the player comes into range, the
                // collider is still off.
                col.enabled = child.activeSelf;
            }
        }
        UpdateItem();
        if (Master.gameState == GameState.START && child != null)
        {
            curSqrtDis = Vector3.SqrMagnitude(self.position - PlayerControl.self.tr.position);
            // For example, with sqrtDistance 90000 the tiger appears once the player is within 300
            // units.
            if (curSqrtDis > sqrtDistance)
            {
                child.SetActive(false);
            }
            else
            {
                child.SetActive(true);
            }
        }
		if (Master.gameState == GameState.Wait && child != null) {
		}
	}

}
