/*
 * Implements BearUIInf mostly by forwarding each call to static instances such as
 * PlayerControl.self, MapManager.Instance, AssetManager.self, CameraFollow.self and
 * BossManager.self, so UI code reaches game state through one interface. Most members are one-line
 * getters or pass-throughs. StartGame1 and OnMenu run several managers in sequence, and PlayerMove
 * filters gestures by game state.
 */
using UnityEngine;

public class BearUIInfImpl : BearUIInf {
    public int GetGameRedEnvelope() {
        return PlayerControl.self.RedEnvelope;
    }
    public float GetGameScore() {
        return PlayerControl.self.Score;
    }
    public float GetGameDistance() {
        return PlayerControl.self.Distance;
    }
    public void SetLife() {
        // Despite the name, subtracts exactly one life per call rather than assigning a value.
        PlayerControl.self.life -= 1;
    }
    public int GetLife() {
        return PlayerControl.self.life;
    }
    public float GetSpeed() {
        return PlayerControl.self.speed;
    }
    public float GetSpeedMulti() {
        return PlayerControl.self.speedMulti();
    }
    public int GetPlayCoin() {
        return PlayerControl.self.PlayCoin;
    }
    public float GetDisCheck() {
        return PlayerControl.self.disCheck;
    }
    public void AddDisCheck() {
        PlayerControl.self.disCheck++;
    }
    public void StartVideo() {
        // GameObject.Find only returns active objects named startScene; when none is found,
        // nothing happens.
        GameObject startScene = GameObject.Find("startScene");
        if (startScene) {
            startScene.GetComponent<StartScene>().StartVideo();
        }
    }
    public void PlayerControlAddCoin(int value) {
        PlayerControl.self.AddCoin(value);
    }
    public bool IsShowRoadName() {
        return AssetManager.self.isShowRoadName;
    }
    public bool IsAwardMap() {
        return MapManager.Instance.isAwardMap;
    }
    public GameObject GetCurMap() {
        return MapManager.Instance.curMap;
    }
    public void StartMagnet() {
        PlayerControl.self.StartMagnet();
    }
    public void StartFly(float speed, float gravity, float time, int type = 1) {
        PlayerControl.self.StartFly(speed, gravity, time, type);
    }
    public void StopMagnet() {
        PlayerControl.self.StopMagnet();
    }
    public void SurrectionPlayer() {
        PlayerControl.self.SurrectionPlayer();
    }
    public int GetTotalMapCount() {
        return MapManager.Instance.totalMapCount;
    }
    public int GetReachItem(int id) {
        return PlayerControl.self.GetReachItem(id);
    }
    public void ChangeLayer(Transform tr, string str) {
        FairyControl.self.ChangeLayer(tr, str);
    }
    public bool IsShowStartScene() {
        return AssetManager.self.isShowStartScene;
    }
    public void StartGame1(GAME_TYPE type) {
        // World-cup mode shows the run UI, initialises the player and builds its own road, while
        // every other type resets the map and camera and then calls StartGame; both branches set
        // isWorldCupScene last.
        if (type == GAME_TYPE.WORLDCUP) {
            // The UI interface on PriviVelManager is optional; the run UI is only shown and filled
            // when it is set.
            if (PriviVelManager.getInstance().mInf != null) {
                PriviVelManager.getInstance().mInf.ShowGameRunUI();
                PriviVelManager.getInstance().mInf.InitGameRunUIData();
            }
            CameraFollow.self.cam.gameObject.SetActive(true);
            PlayerControl.self.Init();
            PlayerControl.self.InitRole();
            AssetManager.self.CreateWorldCupRoad();
            MapManager.Instance.isWorldCupScene = true;
        } else {
            MapManager.Instance.Init();
            CameraFollow.self.Init();
            // Only the music manager is null-checked here; the map, camera and player instances
            // must already exist.
            if (MusicManager.self)
                MusicManager.self.PlayOpenDoor();
            PlayerControl.self.StartGame();
            MapManager.Instance.isWorldCupScene = false;
        }
    }
    public void StartGame() {
        PlayerControl.self.StartGame();
    }
    public void OnMenu() {
        MapManager.Instance.DestroyAll();
        PlayerControl.self.DestroyAll();
        CameraFollow.self.Init();
    }
    public void EndBoss() {
        BossManager.self.EndBoss();
    }
    public void MapManagerInit() {
        MapManager.Instance.Init();
    }
    public int getPassedMapCount() {
        return MapManager.Instance.getPassedMapCount();
    }
    public void IsShowShieldParticle(bool _isShow) {
        // The only null-guarded player call in this class, so it can run while no PlayerControl
        // exists.
        if (PlayerControl.self != null) {
            PlayerControl.self.IsShowShieldParticle(_isShow);
        }
    }
    public float GetRunTime() {
        return PlayerControl.self.RunTime;
    }
    public void PlayerMove(Gesture gesture) {
        // A gesture reaches the player during a run outside boss mode, or whenever the optional UI
        // interface reports guide mode; for example, Run with gameMode Boss still passes if
        // IsGuide returns true.
        if ((Master.gameState == GameState.Run && Master.gameMode != GameMode.Boss)
            || (PriviVelManager.getInstance().mInf != null && PriviVelManager.getInstance().mInf.IsGuide())) {
            PlayerControl.self.SetGestureId(gesture);
        }
    }
}
