/*
 * Runs the opening sequence. StartVideo optionally swaps in the selected role model, sets shoe
 * visibility and starts a timed coroutine that sends three characters along their splines, plays
 * music and then enters play state. Update then tweens the scene camera toward the CameraFollow
 * camera and switches over when it is close; the coroutine forces the switch 1.5 seconds later if
 * the tween has not finished. Every PriviVelManager step is skipped when its mInf is null.
 */
using UnityEngine;
using System.Collections;

public class StartScene : MonoBehaviour
{
    public GameObject sceneCamera;
    public SplineController spline;
    public SplineController spline2;
    public SplineController spline3;
    public GameObject xiongDa;
    public GameObject xiongEr;
    public GameObject guangTouQiang;

    Vector3 camPos;
    Quaternion camRot;
    bool tweenCamera = false;

    float tweenSpeed = 5;


    void Start ()
    {
	
	}

    public void StartVideo()
    {
        if (PriviVelManager.getInstance().mInf != null)
        {
            // For the Qiang role, the new model replaces guangTouQiang's first child at zero local
            // offset; otherwise it becomes xiongDa and runs on spline.
            if (PlayerControl.self.IsRoleQiang())
            {
                Destroy(guangTouQiang.transform.GetChild(0).gameObject);
                GameObject model = PriviVelManager.getInstance().mInf.CreateRole();
                model.transform.parent = guangTouQiang.transform;
                model.transform.localPosition = Vector3.zero;
                model.transform.localRotation = Quaternion.identity;
                model.SetActive(true);
            }
            else
            {
                xiongDa = PriviVelManager.getInstance().mInf.CreateRole();
                StartPlayerCtrl playerCtrl = xiongDa.AddComponent<StartPlayerCtrl>();
                playerCtrl.SetSplineRun(spline);
            }

            // Only xiongDa shows shoes, and only when they are unlocked.
            PriviVelManager.getInstance().mInf.SetShoesShowAndHide(xiongDa, PriviVelManager.getInstance().mInf.IsShoesUnlock());
            PriviVelManager.getInstance().mInf.SetShoesShowAndHide(xiongEr, false);
            PriviVelManager.getInstance().mInf.SetShoesShowAndHide(guangTouQiang, false);

        }

        StartCoroutine("XiongErStart");
        sceneCamera.SetActive(true);
    }

    IEnumerator XiongErStart()
    {
        // Timeline after StartVideo: 0.8 s xiongEr, 1.6 s guangTouQiang, 4.6 s xiongEr hidden and
        // xiongDa destroyed, 8.1 s play state and camera tween, 9.6 s forced camera switch.
        yield return new WaitForSeconds(0.8f);
        // For role ids 1, 10 and 11, xiongEr is hidden instead of running.
        if (PriviVelManager.getInstance().mInf != null && (PriviVelManager.getInstance().mInf.GetRoleId() == 1 || PriviVelManager.getInstance().mInf.GetRoleId() == 10 || PriviVelManager.getInstance().mInf.GetRoleId() == 11))
        {
            xiongEr.SetActive(false);
        }
        else
        {
            xiongEr.GetComponent<StartPlayerCtrl>().SetSplineRun(spline2);
        }
        if (MusicManager.self)
            MusicManager.self.PlayKuaiPao();
        yield return new WaitForSeconds(0.8f);

        guangTouQiang.GetComponent<StartPlayerCtrl>().SetSplineRun(spline3);
        yield return new WaitForSeconds(3f);

        xiongEr.SetActive(false);
        if (xiongDa)
            Destroy(xiongDa.gameObject);
        yield return new WaitForSeconds(3.5f);

        if (MusicManager.self)
            MusicManager.self.PlayBackgroundMusic();
        CameraFollow.self.Init();
        tweenCamera = true;
        Master.gameState = GameState.Play;
        if (PriviVelManager.getInstance().mInf != null)
        {
            PriviVelManager.getInstance().mInf.ShowGameRunUI();
            PriviVelManager.getInstance().mInf.InitGameRunUIData();
        }
        yield return new WaitForSeconds(1.5f);
        // If the distance check in Update has not ended the tween yet, the cameras are switched
        // here.
        if (tweenCamera)
        {
            sceneCamera.SetActive(false);
            tweenCamera = false;
            CameraFollow.self.cam.gameObject.SetActive(true);
        }
    }

    void Update ()
    {
        if (tweenCamera)
        {
            // Grows by 5% per frame while under 40: starting from 5, it passes 40 after 43 frames,
            // at about 40.7.
            if (tweenSpeed < 40)
                tweenSpeed *= 1.05f;

            camPos = sceneCamera.transform.position;
            // Lerp clamps t to 0..1; at 60 fps and speed 40, t is about 0.67, so each frame closes
            // about two thirds of the remaining gap.
            sceneCamera.transform.position = Vector3.Lerp(camPos, CameraFollow.self.transform.position, Time.deltaTime * tweenSpeed);
            camRot = sceneCamera.transform.rotation;

            sceneCamera.transform.rotation = Quaternion.Lerp(camRot, CameraFollow.self.transform.rotation, Time.deltaTime * tweenSpeed);
            // Within 2 units the scene camera is hidden and the follow camera shown, which ends
            // the tween.
            if (Vector3.Distance(sceneCamera.transform.position, CameraFollow.self.transform.position) < 2)
            {
                sceneCamera.SetActive(false);
                tweenCamera = false;
                CameraFollow.self.cam.gameObject.SetActive(true);
            }
        }
	}
}
