/*
 * Drives a kickable animal obstacle. When none is held, its animated model is taken from the
 * SpawnManager pool and plays Idle, then switches to Run while moving toward the player within
 * distance. When the player touches it, the model returns to the pool, this object hides, and a
 * monkeyPrefab copy with KickFlyaway replaces it.
 */
using UnityEngine;

public class SongshukickCtrol : MonoBehaviour {
    public bool isRoll = false;
    public Animation ani;
    public GameObject monkeyPrefab;
    public float speed;
    GameObject monkey;
    public float distance;

    Vector3 initLocation;
    Quaternion initRot;
    Transform self;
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
        // Copies only the model's local pose, so modelNameInSpawnManager must be filled in
        // separately for Update to spawn the right pooled model.
        if (ani != null)
        {
            modelPos = ani.transform.localPosition;
            modelRot = ani.transform.localEulerAngles;
            modelScale = ani.transform.localScale;
            DestroyImmediate(ani.gameObject);
        }
    }

    void Awake()
    {
        self = transform;
        initLocation = new Vector3(self.localPosition.x, self.localPosition.y, self.localPosition.z);
        initRot = Quaternion.Euler(self.localEulerAngles.x, self.localEulerAngles.y, self.localEulerAngles.z);
        // distance is a float here; for example, 50 becomes 2500 for the squared comparisons.
        sqrtDistance = distance * distance;
    }
    public void Reset()
    {
        self.localPosition = initLocation;
        self.localRotation = initRot;
        // The ani check covers the case where no model is held yet, as after RecycleChild.
        if (ani && ani["Idle"] != null)
            ani.Play("Idle");
    }

    void OnEnable()
    {
        if (ani && ani["Idle"] != null)
            ani.Play("Idle");
    }


    private GameObject child;

    public void RecycleChild()
    {
        if (child != null)
        {
            SpawnManager.Instance.PutbackSpawnObject(child);
            // Clearing ani makes Update fetch a new model on the next frame.
            ani = null;
            child = null;
        }
    }

	void Update () {
        if (Master.gameState == GameState.START)
        {
            if (ani == null)
            {
                child = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(modelNameInSpawnManager), false);//共用一个预设对象
                child.transform.parent = self;
                child.transform.localPosition = modelPos;
                child.transform.localEulerAngles = modelRot;
                child.transform.localScale = modelScale;
                child.SetActive(true);
                ani = child.GetComponent<Animation>();
                ani.Play("Idle");
            }
            // With speed 0 or below, the animal never moves, never switches to Run and never
            // rolls.
            if (speed > 0.0f)
            {
                curSqrtDistance = Vector3.SqrMagnitude(self.position - PlayerControl.self.tr.position);


                if (curSqrtDistance < sqrtDistance)
                {
                    if (ani)
                        ani.Play("Run");
                    self.Translate(self.forward * Time.deltaTime * speed, Space.World);
                }

                // Rotate(Vector3.forward) turns 1 degree per frame about the local z axis, so the
                // rolling rate follows the frame rate.
                if (isRoll)
                    self.Rotate(Vector3.forward);
            }
        }
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            RecycleChild();
            // The model goes back to the pool before this object hides. The kicked copy then takes
            // this pose, and the score animation, obstacle hit and kick are reported.
            gameObject.SetActive(false);

            monkey = Instantiate(monkeyPrefab) as GameObject;
            monkey.transform.position = gameObject.transform.position;
            monkey.transform.rotation = gameObject.transform.rotation;

            PlayerControl.self.KickObject();

            monkey.AddComponent<KickFlyaway>();

            if (MusicManager.self) MusicManager.self.PlayMonkeySound();

            if (PriviVelManager.getInstance().mInf != null)
            {
                PriviVelManager.getInstance().mInf.PlayScoreAni();
                PriviVelManager.getInstance().mInf.AttackObstacle(ItemType.MONKEY);
                PriviVelManager.getInstance().mInf.KickAnimal();
            }
        }
    }
}
