/*
 * An ItemControl obstacle whose model is pooled: during a run that ropeFlap does not report as
 * paused, Update fetches it from SpawnManager by name, poses it from stored local values and
 * starts Idle at a random offset. The collider follows the model's active state, and the object
 * moves forward while the player's squared distance is under sqrtDistance. RecycleChild returns
 * the model so the next Update fetches another.
 */
using UnityEngine;

public class TigerControl1 : ItemControl {
    public GameObject tiger;//虎
    Animation ani;
    
    //predefined
    public string modelNameInSpawnManager;
    public Vector3 modelPos;
    public Vector3 modelRot;
    public Vector3 modelScale;
    GameObject child;
    Collider col;
    float curSqrtDis;
    public override void Awake()
    {
        base.Awake();
        col = GetComponent<Collider>();
    }
    [ContextMenu("自动生成参数并删除child")]
    public void DoAutoCreateInfoInEdit() {
        if (tiger != null) {
            modelPos = tiger.transform.localPosition;
            modelRot = tiger.transform.localEulerAngles;
            modelScale = tiger.transform.localScale;
            modelNameInSpawnManager = tiger.name;
            GameObject.DestroyImmediate(tiger);
        }
    }
    void OnEnable()
    {
        Reset();
    }
    public void RecycleChild()
    {
        if (child != null)
        {
            SpawnManager.Instance.PutbackSpawnObject(child);
            child = null;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Master.gameState == GameState.Run && !PlayerControl.self.ropeFlap.IsGamePause())
        {
            if (child == null)
            {
                child = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(modelNameInSpawnManager), false);
                child.transform.parent = self;
                child.transform.localPosition = modelPos;
                child.transform.localEulerAngles = modelRot;
                child.transform.localScale = modelScale;
                child.SetActive(true);
                ani = child.GetComponent<Animation>();
                ani.Play("Idle");
                // Integer Random.Range excludes 100, so the offset spans 0 to 0.99 of the clip;
                // for example, 37 gives 0.37 times the length.
                ani["Idle"].time = Random.Range(0, 100) / 100f * ani["Idle"].length;
            }

            if (child == null)
            {
                col.enabled = false;
            }
            else
            {
                col.enabled = child.activeSelf;
            }

           
            curSqrtDis = Vector3.SqrMagnitude(self.position - PlayerControl.self.tr.position);
            if (curSqrtDis < sqrtDistance)
            {
                self.Translate(speed * self.forward * Time.deltaTime, Space.World);
            }
        }
    }
}
