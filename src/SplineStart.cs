/*
 * Trigger at the start of a segment that hands the player, and separately the hunter, over to this
 * segment by aligning and snapping them to the marker and assigning the optional SplineController.
 * For the player it fires once per enable and asks MapManager to change map. When a
 * RecycleRoadTrigger sits under the same parent, it also stores MapManager's previous map on that
 * trigger, passes false to ChangeMap and flags the player as on a recycle road. Disabling trims
 * the parent name the same way RoadStart does.
 */
using UnityEngine;

public class SplineStart : MonoBehaviour
{
    public SplineController splineCtrl;

    Transform self;

    public bool isSpline;

    bool isTriggerOver = false;

    RecycleRoadTrigger recycleRoad;

    void Awake()
    {
        self = transform;
        // Searches the parent and all of its children, so a sibling RecycleRoadTrigger is found.
        recycleRoad = transform.parent.GetComponentInChildren<RecycleRoadTrigger>();
    }

    void OnDisable()
    {
        string[] key = self.parent.name.Split("_"[0]);
        if (key.Length == 4)
        {
            key[3] = "";
            string newstrings = string.Join("_", key);
            newstrings = newstrings.Substring(0, newstrings.Length - 1);
            self.parent.name = newstrings;
        }
    }

    void OnEnable()
    {
        isTriggerOver = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Scene-transition segments hand the player over in MapNode.Update instead.
            if (GetComponentInParent<MapNode>().isSceneTranslate)
                return;
            if (MapManager.Instance.isGeneredCurMap(self.parent.name))
                return;
            if (name != "Start" && PlayerControl.self.isRecycleRoad)
                return;
            if (isTriggerOver)
                return;
            isTriggerOver = true;
            PlayerControl.self.tr.rotation = self.rotation;
            if (splineCtrl)
                splineCtrl.gameObject.SetActive(true);
            PlayerControl.self.SetSplineController(isSpline, splineCtrl);
            PlayerControl.self.AdjustPlayerPos(self.position);
            if (recycleRoad)
            {
                recycleRoad.preMap = MapManager.Instance.preMap;
                MapManager.Instance.ChangeMap(self.parent.name, 1, false);
                PlayerControl.self.isRecycleRoad = true;
            }
            else
            {
                MapManager.Instance.ChangeMap(self.parent.name, 1, true);
            }
        }
        else if (other.CompareTag("Hunter"))
        {
            // The hunter path has no one-shot flag, but it still obeys the player's recycle-road
            // state.
            if (HunterControl.self.isGeneredCurMap(self.parent.name))
                return;
            if (name != "Start" && PlayerControl.self.isRecycleRoad)
                return;
            HunterControl.self.transform.rotation = self.rotation;
            HunterControl.self.SetSplineController(isSpline, splineCtrl);
            HunterControl.self.AdjustPlayerPos(self.position);
        }
    }
}
