/*
 * One-shot trigger at the start of a road segment. When the player enters, it drops spline
 * control, aligns and snaps the player to this marker, and asks MapManager to change to the parent
 * segment with the given type. It re-arms when enabled and trims a fourth underscore part from the
 * parent's name when disabled.
 */
using UnityEngine;

public class RoadStart : MonoBehaviour
{
    public int type = 1;

    Collider col;
    Transform self;

    bool isTriggerOver = false;

    void Awake()
    {
        col = GetComponent<Collider>();
        self = transform;
    }

	void Start ()
    {
        col.enabled = true;
	}

    void OnEnable()
    {
        isTriggerOver = false;
        col.enabled = true;
    }

    void OnDisable()
    {
        // Splits on '_'; with exactly four parts, the last part is blanked and the trailing
        // underscore removed, e.g. "a_b_c_d" becomes "a_b_c".
        string[] key = self.parent.name.Split("_"[0]);
        if (key.Length == 4)
        {
            key[3] = "";
            string newstrings = string.Join("_", key);
            newstrings = newstrings.Substring(0, newstrings.Length - 1);
            self.parent.name = newstrings;
        }
    }

	void OnTriggerEnter (Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Skips a segment that MapManager already reports as generated; on a recycle road,
            // only a marker named Start may fire.
            if (MapManager.Instance.isGeneredCurMap(self.parent.name))
                return;
            if (name != "Start" && PlayerControl.self.isRecycleRoad)
                return;
            if (isTriggerOver)
                return;
            isTriggerOver = true;
            PlayerControl.self.SetSplineController(false, null);
            PlayerControl.self.tr.rotation = self.rotation;
            PlayerControl.self.AdjustPlayerPos(self.position);
            MapManager.Instance.ChangeMap(self.parent.name, type, true);
            // The collider is switched off after one use; OnEnable turns it back on.
            col.enabled = false;
        }
	}
}
