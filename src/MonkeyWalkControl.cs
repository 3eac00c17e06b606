/*
 * Drives a monkey obstacle whose animated model is borrowed from the SpawnManager pool instead of
 * kept as a child. While the game is in START and MapManager does not pause build logic at its
 * position, Update spawns the model when none is held, picks Walk, Idle or Run by speed, and moves
 * forward once the player is in range. On player contact the model goes back to the pool, this
 * object hides, and a monkeyPrefab copy with KickFlyaway takes its place.
 */
using UnityEngine;

public class MonkeyWalkControl : ItemControl
{
    public Animation ani;
    public GameObject monkeyPrefab;
    GameObject monkey;
    float curSqrtDis;
    public bool inScreen = true;


    public string modelNameInSpawnManager = "";
    public Vector3 modelPos;
    public Vector3 modelRot;
    public Vector3 modelScale;
    //在编辑器中反序列化OBJ信息并删除child
    [ContextMenu("自动生成参数并删除child")]
    public void DoAutoCreateInfoInEdit()
    {
        // Context-menu helper: stores the animated child's local pose and name in the model
        // fields, then destroys the child. A destroyed ani compares equal to null in Unity, so
        // Update then spawns the pooled copy.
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
    private MonkeyModelHelper monkeyModelHelper;

    void Update()
    {
        if (Master.gameState != GameState.START || MapManager.Instance.PauseBuildLogic(self.position))
        {
            return;
        }
        // A null ani means no model is held: at first, after RecycleChild, or after the editor
        // helper ran.
        if (ani == null)
        {
            child = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(modelNameInSpawnManager), false);//共用一个预设对象
            child.transform.parent = self;
            child.transform.localPosition = modelPos;
            child.transform.localEulerAngles = modelRot;
            child.transform.localScale = modelScale;
            child.SetActive(true);
            ani = child.GetComponent<Animation>();
            monkeyModelHelper = child.GetComponent<MonkeyModelHelper>();

            // Under speed 10 the model walks, or idles if there is no Walk clip, and xiguaObj is
            // shown only with Walk. At 10 or more it runs and xiguaObj is hidden; for example,
            // speed 12 plays Run.
            if (speed < 10.0f)
            {
                if (ani["Walk"] != null)
                {
                    ani.Play("Walk");

                    if (monkeyModelHelper != null)
                    {
                        if (monkeyModelHelper.xiguaObj)
                        {
                            monkeyModelHelper.xiguaObj.SetActive(true);
                        }
                    }
                }
                else if (ani["Idle"] != null)
                    ani.Play("Idle");
            }
            else
            {
                if (ani["Run"] != null)
                {
                    ani.Play("Run");
                }

                if (monkeyModelHelper != null)
                {
                    if (monkeyModelHelper.xiguaObj)
                    {
                        monkeyModelHelper.xiguaObj.SetActive(false);
                    }
                }
            }
        }

        // 判断和player的距离。
        curSqrtDis = Vector3.SqrMagnitude(self.position - PlayerControl.self.tr.position);

        // Squared distances avoid a square root: with sqrtDistance 90000 it moves while the player
        // is under 300 units away. An idling model switches to Run here. At speed 20 and deltaTime
        // 0.02 it moves 20 * 0.02 = 0.4 units per frame.
        if (curSqrtDis < sqrtDistance)
        {
            if (ani != null && ani.IsPlaying("Idle"))
                ani.Play("Run");
            self.Translate(self.forward * Time.deltaTime * speed, Space.World);
        }
    }

    public void RecycleChild()
    {
        if (child != null)
        {
            SpawnManager.Instance.PutbackSpawnObject(child);
            ani = null;
            child = null;
        }
    }

    public void ResetStart()
    {
        Reset();
    }

    bool kickAway = false;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // The model returns to the pool before this object hides, and the kicked copy takes
            // this object's world position and rotation.
            RecycleChild();
            gameObject.SetActive(false);

            monkey = Instantiate(monkeyPrefab) as GameObject;
            Animation monkeyAni = monkey.GetComponent<Animation>();
            monkey.transform.position = gameObject.transform.position;
            monkey.transform.rotation = gameObject.transform.rotation;


            PlayerControl.self.KickObject();

            monkey.AddComponent<KickFlyaway>();

            if (MusicManager.self) MusicManager.self.PlayMonkeySound();

            if (PriviVelManager.getInstance().mInf != null)
            {
                PriviVelManager.getInstance().mInf.AttackObstacle(ItemType.MONKEY);
                PriviVelManager.getInstance().mInf.KickAnimal();
            }
        }
    }
}
