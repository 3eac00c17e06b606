/*
 * An ItemControl obstacle with a pooled animated model. During a run where
 * MapManager.PauseBuildLogic is false for its position, Update fetches the model by name when no
 * animation is held, poses it, and rewinds animName to time 0. With type 1 it calls UpdateItem and
 * plays only while running, stopping otherwise; any other type plays once the player's squared
 * distance drops under sqrtDistance. OnEnable and ResetStart rewind the editor-placed gunmu model
 * if it still exists, then call Reset.
 */
using UnityEngine;

public class TuitujiControl : ItemControl
{
    public GameObject gunmu;//推土机
    Animation ani;
    public string animName = "Idle";
    //predefined
    public int type = 1;
    public string modelNameInSpawnManager;
    public Vector3 modelPos;
    public Vector3 modelRot;
    public Vector3 modelScale;
    GameObject child;
    /// <summary>
    /// Unlike the TigerControl1 helper, this does not store the model name, so
    /// modelNameInSpawnManager must be set by hand.
    /// </summary>
    [ContextMenu("自动生成参数并删除child")]
    public void DoAutoCreateInfoInEdit()
    {
        if (gunmu != null)
        {
            modelPos = gunmu.transform.localPosition;
            modelRot = gunmu.transform.localEulerAngles;
            modelScale = gunmu.transform.localScale;
            GameObject.DestroyImmediate(gunmu);
        }
    }
    void OnEnable()
    {
        if (gunmu != null)
        {
            if (ani == null)
            {
                ani = gunmu.GetComponent<Animation>();
            }
            ani[animName].time = 0;
            ani.Sample();
        }
        Reset();
    }
    public void ResetStart()
    {
        if (gunmu != null)
        {
            if (ani == null)
            {
                ani = gunmu.GetComponent<Animation>();
            }
            ani[animName].time = 0;
            ani.Sample();
        }
        Reset();
    }
    public void RecycleChild() {
        if (child != null)
        {
            // Rewinding before the model goes back means the pooled model is stored at frame 0.
            ani[animName].time = 0;
            ani.Sample();
            SpawnManager.Instance.PutbackSpawnObject(child);
            // Clearing ani is what makes the next Update fetch a new model, since that check tests
            // ani rather than child.
            ani = null;
            child = null;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (Master.gameState == GameState.Run && !MapManager.Instance.PauseBuildLogic(self.position))
        {
            if (ani == null)
            {
                child = SpawnManager.Instance.GetSpawnObjectByPrefab(SpawnManager.Instance.GetBuildPrefab(modelNameInSpawnManager), false);
                child.transform.parent = self;
                child.transform.localPosition = modelPos;
                child.transform.localEulerAngles = modelRot;
                child.transform.localScale = modelScale;
                child.SetActive(true);
                ani = child.GetComponent<Animation>();
                ani[animName].time = 0;
                ani.Sample();
            }
        }
        if (type == 1)
        {
            UpdateItem();
            if (Master.gameState == GameState.Run && ani != null)
                ani.Play(animName);
            else
            {
                if (ani != null)
                    ani.Stop();
            }
        }
        else
        {
            curSqrtDistance = Vector3.SqrMagnitude(self.position - PlayerControl.self.tr.position);
            if (curSqrtDistance < sqrtDistance && ani != null)
            {
                ani.Play(animName);
            }
        }
    }
}
