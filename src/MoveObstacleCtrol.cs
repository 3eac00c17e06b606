/*
 * Moves an obstacle forward once the player comes within distance. Its visible model is borrowed
 * from the SpawnManager pool and parented under it on the first FixedUpdate in START. Awake
 * records the starting local pose, OnEnable and Reset restore it, and RecycleChild hands the model
 * back so the next FixedUpdate fetches another.
 */
using UnityEngine;

public class MoveObstacleCtrol : MonoBehaviour
{
    public int distance = 300;
    public float speed = 20f;

    Vector3 initLocation;
    Quaternion initRot;
    Transform self;
    Collider col;
    float sqrtDistance;
    float curSqrtDistance;


    public string modelNameInSpawnManager = "";
    public Vector3 modelPos;
    public Vector3 modelRot;
    public Vector3 modelScale;
    //在编辑器中反序列化OBJ信息并删除child
    [ContextMenu("自动生成参数并删除child")]
    public void DoAutoCreateInfoInEdit()
    {
        // Finds the first Animation among the children itself, stores its pose and name, and
        // deletes that child.
        Animation ani = transform.GetComponentInChildren<Animation>();
        if (ani != null)
        {
            modelPos = ani.transform.localPosition;
            modelRot = ani.transform.localEulerAngles;
            modelScale = ani.transform.localScale;
            modelNameInSpawnManager = ani.name;
            DestroyImmediate(ani.gameObject);
        }
    }

    private GameObject child;

    public void RecycleChild()
    {
        if (child != null)
        {
            SpawnManager.Instance.PutbackSpawnObject(child);
            child = null;
        }
    }

    void Awake()
    {
        self = transform;
        col = GetComponent<Collider>();

        initLocation = new Vector3(self.localPosition.x, self.localPosition.y, self.localPosition.z);
        initRot = Quaternion.Euler(self.localEulerAngles.x, self.localEulerAngles.y, self.localEulerAngles.z);
        // Squared once here so FixedUpdate can compare squared distances; for example, distance
        // 300 gives 90000.
        sqrtDistance = distance * distance;
    }

    void OnEnable()
    {
        // Restoring the recorded pose on every enable lets a reused obstacle start again from its
        // original spot.
        Reset();
    }

    public void Reset()
    {
        self.localPosition = initLocation;
        self.localRotation = initRot;
    }

    void FixedUpdate()
    {
        if (Master.gameState == GameState.START)
        {
            if (child == null)
            {
                child = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(modelNameInSpawnManager), false);//共用一个预设对象
                child.transform.parent = self;
                child.transform.localPosition = modelPos;
                child.transform.localEulerAngles = modelRot;
                child.transform.localScale = modelScale;
                child.SetActive(true);
            }

            // 判断和player的距离。
            curSqrtDistance = Vector3.SqrMagnitude(self.position - PlayerControl.self.tr.position);
            if (curSqrtDistance < sqrtDistance)
            {
                // Inside FixedUpdate, Time.deltaTime reads the fixed step, so the move comes to
                // speed units per second.
                self.Translate(speed * self.forward * Time.deltaTime, Space.World);
            }

            // The collider becomes a trigger while the player is invincible, so the player passes
            // through instead of hitting it.
            col.isTrigger = PlayerControl.self.invincible;
        }
    }
}
