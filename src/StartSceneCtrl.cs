/*
 * Runs the start and role-select scene. On Start it shows the privacy prompt or the opening CG,
 * starts the select animations on the first lineup, and reads whether camera-move mode is on. With
 * the camera fixed, UpdateBoatAndRoles builds the chosen role on the boat through CreateRoles and
 * PlayPlayer2Anima. There player2 is the newest model and player1 the previous one, until
 * DestroyPlayer merges them after durTime. With camera-move mode on, PlayPlayerChoice swaps the
 * two lineups and plays a camera clip forward or in reverse. The remaining public methods tween
 * the camera between role, pet and level views, and CreatePet replaces the pet model under
 * Pet/PetPosition.
 */
using UnityEngine;
using System.Collections;

public class StartSceneCtrl : MonoBehaviour {

    /// <summary>
    /// Seconds DestroyPlayer waits before removing the previous model and pointing player1 at
    /// player2.
    /// </summary>
    public float durTime = 1f;
    //摄像机初始位置
    private Vector3 cameraPosition = new Vector3(-13.03f, 3.59f, 10.29f);
    /// <summary>
    /// Point the camera faces in Update while a ride flag is set; cameraPosition and
    /// cameraLookRidePosition are the two ends of that Lerp.
    /// </summary>
    private Vector3 ridePosition = new Vector3(-796.6f, -3.59f, -77f);
    private Vector3 cameraLookRidePosition = new Vector3(-8.59f, 4.31f, 12.46f);

    /// <summary>
    /// Its Animation clips (cameraZoomIn, CameraToRide, Player12 and the rest) and its transform
    /// are driven by most methods here.
    /// </summary>
    public GameObject sceneCamera;
    public Transform Boat;
    /// <summary>
    /// player1 holds the previous role model and player2 the newest one from PlayPlayer2Anima;
    /// after DestroyPlayer both refer to the same object.
    /// </summary>
    private GameObject player1;
    private GameObject player2;
    private GameObject Pet;
    /// <summary>
    /// Read by the selected role id minus 100, taken modulo 4 in camera-move mode; otherwise only
    /// element 0 is read.
    /// </summary>
    public Transform[] playerCameraPosition;
    /// <summary>
    /// Two lineups of role models; PlayPlayerChoice shows one and hides the other, and an index
    /// past PlayerArray1's length reads into PlayerArray2.
    /// </summary>
    public GameObject[] PlayerArray1;
    public GameObject[] PlayerArray2;

    /// <summary>
    /// Role index with any 100 offset removed by CreateRoles; PlayPlayer2Anima, PlaySingleSelect
    /// and PlayChoiceAnim all read it.
    /// </summary>
    private int roleIndex;
    /// <summary>
    /// Copied from LTUIInterface in Start; when true UpdateBoatAndRoles returns at once and
    /// PlayPlayerChoice moves the camera instead.
    /// </summary>
    public bool isCameraMove;

    public GameObject posA;
    //动画顺序
    private string[] animations = new string[]{
    "Player12",
    "Player23",
    "Player34",
    "Player41",
    "Player11"
    };
    //相机观看指定角度
    public Vector3[] lookPositions = new Vector3[]{
   new Vector3(-2.729f,4.187f,13.5806f),
   new Vector3(-4.2247f,4.18736f,11.1961f),
   new Vector3(-8.486f,5.7767f,17.4705f),
    new Vector3(-13.81f,3.5191f,9.07281f)
    };
    /// <summary>
    /// Paired by index with lookPositions in GoNowPlayer; each has four entries, so ids 0 to 3 are
    /// valid.
    /// </summary>
    public Vector3[] lookRotations = new Vector3[] {
        new Vector3(0,179,0),
        new Vector3(0,207.44f,0),
        new Vector3(13.7537f,198.10f,359.209f),
        new Vector3(334.804f,131.649f,358.679f)
    };

    //首次进入CG
    public GameObject CGStartPrefab;
    /// <summary>
    /// Added under player2 in CreateRoles, 2 units forward, when the start CG has not been played
    /// yet.
    /// </summary>
    public GameObject CGSelectRolePrefab;

    //雪晴使用武器
    private bool showModelWithWeapon;

    /// <summary>
    /// Animator control of the newest model; set in CreateRoles and PlayPlayer2Anima and read by
    /// PlaySingleSelect.
    /// </summary>
    private UIAnimatorControl anima1;

    void Start () {

        // A stored 0 means privacy not yet agreed, so only the privacy UI opens; otherwise the
        // opening CG and skip panel appear unless IsCgStartPlay reports the CG already ran.
        if (PlayerUtils.GetInt("isAgreePrivacy", 0).Equals(0)) {
            UserPrivacyUI.Show();
        }else {
            if (!LTUIInterface.instance.IsCgStartPlay) {
                Instantiate(CGStartPrefab);
                UIManager.instance.ShowPanel("SkipCGPanel");
            }else{
            	LTUIInterface.instance.IsFirstEnterGame = false;
            }
        }

        //添加舞楫将军欢迎动作	
        LTUIInterface.instance.mInf.playHumanHello(player1);
        // These steps run whichever branch was taken; PlayArrayAnim gives each model in the first
        // lineup its 1-based slot.
        PlayArrayAnim(PlayerArray1);
        isCameraMove = LTUIInterface.instance.isCameraMove;
        if (!isCameraMove) {
            posA.SetActive(false);
        }
    } 

    void OnEnable() {
    }

    public void Initialize()
    {
    }

    //更新船和角色
    public void UpdateBoatAndRoles(int roleIndex)
    {
        if (isCameraMove) return;


        CreateRoles(roleIndex);
    }

    private void CreateBoat(int roleId = 0){
    }

    private void CreateRoles(int roleIndex = 0) {
        // Ids may arrive offset by 100: 104 becomes 4. A single subtraction leaves 200 and above
        // at 100 or more.
        if (roleIndex >= 100) {
            roleIndex -= 100;
        }
        this.roleIndex = roleIndex;
        int id_1 = roleIndex + 300;
        int id_2 = roleIndex + 100;
        int add_1 = ItemManager.instance.GetItem(id_1).Count;
        int add_2 = ItemManager.instance.GetItem(id_2).Count;
        // Weapon is hidden only when item roleIndex+100 is owned and item roleIndex+300 is not.
        // Example: roleIndex 2 with item 102 count 1 and item 302 count 0 gives false; any count
        // of 302 above zero gives true.
        showModelWithWeapon = add_2 == 0 || add_1 > 0;

        if (player1 != null) {
            anima1 = player1.GetComponent<UIAnimatorControl>();
			anima1.ShowEffect();
            // The outgoing model plays the select clip of the neighbouring index, wrapping over 0
            // to 6. Moving next from 0 uses 6; moving previous from 6 uses 0.
            if (isLeftClick == false) {
                if (roleIndex == 0) {
                    anima1.PlaySelect(6, !isLeftClick, false, showModelWithWeapon);
                } else {
                    anima1.PlaySelect(roleIndex - 1, !isLeftClick, false, showModelWithWeapon);
                }
            }
            else {
                if (roleIndex == 6) {
                    anima1.PlaySelect(0, !isLeftClick, false, showModelWithWeapon);
                } else {
                    anima1.PlaySelect(roleIndex + 1, !isLeftClick, false, showModelWithWeapon);
                }
            }
        }
        else {
            // Before the start CG has run, the new model is built at once, plays the CG
            // role-select and gets CGSelectRolePrefab; the return skips the delayed build below.
            if (LTUIInterface.instance.IsCgStartPlay == false) {
                PlayPlayer2Anima();
                anima1.PlayCGStartSelectRole();
                GameObject select = NGUITools.AddChild(player2, CGSelectRolePrefab);
                select.transform.localPosition = new Vector3(0, 0, 2);
                return;
            } 
        }

        // Otherwise the new model is built 0.4 s later; Invoke finds PlayPlayer2Anima by its
        // string name.
        Invoke ("PlayPlayer2Anima", 0.4f);
    }

    private void PlayPlayer2Anima() {
        int level = RoleManager.instance.GetRoleLevel(roleIndex);
        StopCoroutine("DestroyPlayer");
        // The player1 != player2 test skips the destroy when DestroyPlayer has already merged the
        // two references.
        if (player2 != null && player1 != player2) {
            if (player1 != null)
                Destroy(player1);
            player1 = player2;
        }
        // RoleManager supplies a new model object on each call, so every call adds one object to
        // the boat.
        player2 = RoleManager.instance.getRoleModel(roleIndex);

        StartCoroutine("DestroyPlayer");

        // Parents the model to Boat's child "pos1"; AddChildToParent resets its local transform
        // and moves it to the UI layer.
        AddChildToParent(player2.transform, Boat.transform.FindChild("pos" + 1));
        player2.transform.localPosition = Vector3.zero;

        anima1 = player2.AddComponent<UIAnimatorControl>();
        anima1.ShowEffect();
        anima1.PlaySelect(roleIndex, isLeftClick, true, showModelWithWeapon);

        // DontRequireReceiver lets models without these handlers ignore the messages.
        if (showModelWithWeapon)
        {
            player2.SendMessage("EquipWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("ShowWeaponParticle", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            player2.SendMessage("UnloadWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("HideWeaponParticle", SendMessageOptions.DontRequireReceiver);
        }
    }

    private IEnumerator DestroyPlayer()
    {
        yield return new WaitForSeconds(durTime);
        // player1 is destroyed only when a replacement exists, so the boat is never left empty. If
        // PlayPlayer2Anima runs again within durTime, it stops this coroutine and swaps at once.
        if (player1 != null && player2 != null)
            Destroy(player1);
        if (player2 != null)
            player1 = player2;
    }

    private IEnumerator PlayerAnimation(GameObject player)
    {
        // The object is checked again after the wait, because a destroy can happen within the
        // length of Idle_01.
        if (player)
        {
            player.animation.Play("Idle_01");
            yield return new WaitForSeconds(player.animation["Idle_01"].length);
            if (player)
            {
                player.animation.CrossFade("Idle_02");
                player.animation.wrapMode = WrapMode.Loop;
            }
        }
    }

        private void ZoomIn()
    {
        // Only after the start CG has played does it re-show player1 and open the roles UI, page
        // 1.
        if (LTUIInterface.instance.IsCgStartPlay)
        {
            if (player1 != null)
            {
                player1.SetActive(true);
            }
            RolesUI.Show(-1,0);
            LTUIInterface.instance.UIOpenPageId(1);
        }
    }

    public void ShowRolesUIFromGame() {
        RolesUI.Show(-1,0);
    }
    /// <summary>
    /// Repeats the weapon rule from CreateRoles on the current roleIndex. It uses anima1 and
    /// player2, so a model must already exist from PlayPlayer2Anima.
    /// </summary>
    public void PlaySingleSelect()
    {
        int id_1 = roleIndex + 300;
        int id_2 = roleIndex + 100;
        int add_1 = ItemManager.instance.GetItem(id_1).Count;
        int add_2 = ItemManager.instance.GetItem(id_2).Count;
        showModelWithWeapon = add_2 == 0 || add_1 > 0;

        anima1.PlaySelect(roleIndex, true, true, showModelWithWeapon);

        // With the weapon shown, it is first unloaded and hidden, then equipped and shown again.
        if (showModelWithWeapon) {
            player2.SendMessage("UnloadWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("HideWeaponParticle", SendMessageOptions.DontRequireReceiver);
                player2.SendMessage("EquipWeapon", SendMessageOptions.DontRequireReceiver);
                player2.SendMessage("ShowWeaponParticle", SendMessageOptions.DontRequireReceiver);
        }
        else {
            player2.SendMessage("UnloadWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("HideWeaponParticle", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void BackZoomIn()
    {
        StartCoroutine(PlayBackZoomIn());
        
    }
    private void PlayZoomIn()
    {
        if (LTUIInterface.instance.IsCgStartPlay)
        {
            if (player1 != null)
            {
                player1.SetActive(true);
            }
            RolesUI.Show(-1,0);
        }
    }

    private IEnumerator PlayBackZoomIn()
    {
        // Setting time to the clip length and sampling applies the last frame at once, jumping the
        // camera to the zoomed-in pose without playing; Stop then halts the clip.
        sceneCamera.animation["cameraZoomIn"].time = sceneCamera.animation["cameraZoomIn"].length;
        sceneCamera.animation.Play("cameraZoomIn");
        sceneCamera.animation.Sample();
        sceneCamera.animation.Stop();


        // The roles UI opens one frame after the jump.
        yield return null;
        RolesUI.Show(-1,0);
    }


    private void ZoomOut()
    {
        if (player1 != null)
        {
            player1.SetActive(false);
        }

        StartCoroutine("PlayZoomOut");

    }

    private IEnumerator PlayZoomOut()
    {
        yield return null;
        MainUI.Show();
    }

    private void AddChildToParent(Transform child, Transform parent)
    {
        // Resets position, rotation and scale so the child sits exactly on the parent; NGUITools
        // then moves it and all its children to the UI layer.
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;

        NGUITools.SetChildLayer(child, LayerMask.NameToLayer("UI"));
    }

    private void LookRide()
    {
        StartCoroutine("PlayLookRide");
    }
    private void LookXiaoxinFromRide()
    {
        StartCoroutine("PlayBackFromRide");
    }

    private IEnumerator PlayLookRide()
    {
        sceneCamera.animation.Play("CameraToRide");
        yield return new WaitForSeconds(sceneCamera.animation["CameraToRide"].length);
    }
    private IEnumerator PlayBackFromRide()
    {
        sceneCamera.animation.Play("CameraBackFromRide");
        yield return new WaitForSeconds(sceneCamera.animation["CameraBackFromRide"].length);
    }

    private void LookPet()
    {
        isLookPet = true;
    }
    private bool isLookRide;
    private bool isLookPet;
    private bool isLookXiaoxinFromeRide;

    IEnumerator WaitAndStop()
    {
        // beginTime is the starting point for the 2-second Lerp in Update; all three flags are
        // cleared after those 2 seconds.
        beginTime = Time.time;
        yield return new WaitForSeconds(2f);
        isLookRide = false;
        isLookXiaoxinFromeRide = false;
        isLookPet = false;

    }
    private float beginTime;
    void Update()
    {
        if (isLookRide)
        {
            // t = (Time.time - beginTime) / 2, so 1 s gives the midpoint. Vector3.Lerp clamps t at
            // 1, so after 2 s the camera stays at the end point.
            sceneCamera.transform.localPosition = Vector3.Lerp(cameraPosition, cameraLookRidePosition, (Time.time - beginTime) / 2f);
            sceneCamera.transform.LookAt(ridePosition);
        }
        else if(isLookXiaoxinFromeRide)
        {
            sceneCamera.transform.localPosition = Vector3.Lerp(cameraLookRidePosition,cameraPosition, (Time.time - beginTime) / 2f);
            sceneCamera.transform.LookAt(ridePosition);
        }
    }

    public void CreatePet(int id = 0)
    {
        // Removes the previous pet before a new model is fetched, so only one pet sits under
        // PetPosition.
        Object.Destroy(Pet);
        Pet = PetModelManager.SharedPetModelManager().GetPetModel(id, ModelType.MODEL_PET_SHOW_UI);

        GameObject petParent = transform.FindChild("Pet/PetPosition").gameObject;

        // ChangeDress sends setPetId and updatePetDress 0.01 s later, after the parenting and
        // scaling below have run.
        StartCoroutine("ChangeDress", id);
        AddChildToParent(Pet.transform, petParent.transform);
        Pet.transform.localPosition = new Vector3(0,0,0);

        // A model named "PetEgg" is scaled to 0.002; every other model gets unit scale.
        if (Pet.name == "PetEgg") {
            Pet.transform.localScale = new Vector3(0.002f, 0.002f, 0.002f);
        } else {
            Pet.transform.localScale = Vector3.one;
        }

        Pet.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));

        PetModelCtrl petModelCtrl = Pet.GetComponent<PetModelCtrl>();
        SkeletonAnimation SkeletonAnimationCon = Pet.GetComponent<SkeletonAnimation>();



        // Models with PetModelCtrl play through PetAnimsCtrl. Spine models loop "daiji", or
        // "daiji2" when id is 33.
        if (Pet.GetComponent<PetModelCtrl>() != null)
        {
        Pet.GetComponent<PetAnimsCtrl>().PlayUISelect(id);
        }
        else if (SkeletonAnimationCon != null)
        {
            if (id == 33)
            {
                SkeletonAnimationCon.state.SetAnimation(0, "daiji2", true);
            }
            else {
                SkeletonAnimationCon.state.SetAnimation(0, "daiji", true);
            }
        }

    }

    public void DeletePet() {
        if (Pet != null) {
            Object.Destroy(Pet);
        }
    }

    private IEnumerator ChangeDress(int id)
    {
        yield return new WaitForSeconds(0.01f);
        Pet.SendMessage("setPetId", id, SendMessageOptions.DontRequireReceiver);
        Pet.SendMessage("updatePetDress", SendMessageOptions.DontRequireReceiver);
    }

    public void LookOnPet(){
        // Raises petPositionObj to upPosition while the camera tweens to petCameraPosition; the
        // rotation is set instantly, not tweened.
        MoveTo(petPositionObj, upPosition, 0.5f);

        MoveTo(sceneCamera, petCameraPosition.localPosition, 0.5f);
        sceneCamera.transform.localRotation = petCameraPosition.localRotation;
    }

    private IEnumerator PlayLookPet(){
        sceneCamera.animation.Play("CamereToPet");
        yield return new WaitForSeconds(sceneCamera.animation["CamereToPet"].length);
    }

    public void LookXiaoxinFromPet(){
        MoveTo(petPositionObj, downPosition, 0.5f);

        // Puts the pet anchor back at a fixed local position before the camera tweens back to the
        // selected role's anchor.
        transform.FindChild("Pet/PetPosition").localPosition = new Vector3(-8.346f, 3.999f, 5.475f);
        MoveTo(sceneCamera, GetRoleCameraPosition(), 0.5f);
        sceneCamera.transform.localRotation = GetRoleCameraRotation();
    }

    private IEnumerator PlayLookXiaoxinFromPet(){
        sceneCamera.animation.Play("CameBackFromPet");
        yield return new WaitForSeconds(sceneCamera.animation["CameBackFromPet"].length);
    }

    public void LookLevelScene(){
        MoveTo(sceneCamera, levelPosition, 0.5f);
        sceneCamera.transform.localRotation = levelRot.localRotation;
    }

    public void BackFromLevelScene() {
        sceneCamera.transform.localRotation = GetRoleCameraRotation();
    }

    public void LookRoleScene(){
        MoveTo(sceneCamera, rolePositon, 0.5f);
    }

    public Vector3 upPosition, downPosition;
    public TweenPosition petTween;
    public GameObject petPositionObj;
    /// <summary>
    /// Every call overwrites the single petTween field, so only the latest tween is kept.
    /// TweenPosition.Begin moves go to "to" over delyTime seconds, and the method is set to linear.
    /// </summary>
    public void MoveTo(GameObject go, Vector3 to, float delyTime = 0.5f) {
        if (petTween != null) {
            petTween.CancelInvoke();
        }
        petTween = TweenPosition.Begin(go, delyTime, to);
        petTween.method = UITweener.Method.Linear;
    }

    public TweenRotation rotTween;
    private void RotateTo(GameObject go, Quaternion rot, float delyTime = 0.5f) {
        if (rotTween != null) {
            rotTween.CancelInvoke();
        }
        rotTween = TweenRotation.Begin(go, delyTime, rot);
        rotTween.method = UITweener.Method.Linear;
    }

    public void PlayPlayerChoice(int nowIndex, bool isNext){
        if (isCameraMove == false) {
        
        }
        else {
            roleIndex = nowIndex;

            // _isNext is what PlayerChoice reads to pick the clip direction.
            _speed = isNext ? 1 : -1;
            _isNext = isNext;

            // Forward mapping into animations: from 4 it uses index 3, "Player41", and shows the
            // second lineup. From 0 it uses index 4, "Player11", and shows the first. Otherwise it
            // uses nowIndex-1, so 2 gives "Player23".
            if (isNext) {
                if (nowIndex == 4) {
                    //向1，2，3，4转向5
                    SetArrayActive(PlayerArray1, false);
                    SetArrayActive(PlayerArray2, true);
                    animaIndex = 3;
                } else if (nowIndex == 0) {
                    //切换至1
                    SetArrayActive(PlayerArray2, false);
                    SetArrayActive(PlayerArray1, true);
                    animaIndex = 4;
                } else {
                    //12，23，34
                    animaIndex = nowIndex - 1;
                }
            }

            if (!isNext) {
                if (nowIndex == 3) {
                    //向1，2，3转向4
                    SetArrayActive(PlayerArray2, false);
                    SetArrayActive(PlayerArray1, true);
                } else if (nowIndex == 4) {
                    //4转向5
                    SetArrayActive(PlayerArray1, false);
                    SetArrayActive(PlayerArray2, true);
                }
                // Going back uses the clip at nowIndex played in reverse, so 1 plays "Player23"
                // backward.
                animaIndex = nowIndex;
            }

            // roleIndex counts across both lineups: with 4 models in PlayerArray1, index 5 reads
            // PlayerArray2[1].
            if (roleIndex < PlayerArray1.Length) {
                PlayChoiceAnim(PlayerArray1[roleIndex]);
            } else {
                PlayChoiceAnim(PlayerArray2[roleIndex - PlayerArray1.Length]);
            }


            // Modulo 5 keeps the index within the five clip names.
            StartCoroutine("PlayerChoice", animations[animaIndex % 5]);
        }
    }
    private bool _isNext;
    private int _speed;

    private int animaIndex;
    public float tweenTime = 0.5f;
    private IEnumerator PlayerChoice(string animName) {
        // A negative speed with normalizedTime set to 1 plays the clip from its last frame back to
        // its first.
        sceneCamera.animation[animName].speed = _isNext? 1 : -1;
        if (!_isNext) {
            sceneCamera.animation[animName].normalizedTime = 1;
        }
        sceneCamera.animation.Play(animName);
        yield return new WaitForSeconds(sceneCamera.animation[animName].length);
    }

    /// <summary>
    /// Set true by SetMovePre and false by SetMoveNext; CreateRoles and PlayPlayer2Anima pass it on
    /// as the direction.
    /// </summary>
    bool isLeftClick = false;

    public Vector3 levelPosition;
    public Transform levelRot;

    public Transform petCameraPosition;

    public Vector3 backPosition;
    public Vector3 rolePositon;

    public bool IsHaveModel() {
        if (player1 != null) {
            return true;
        } else {
            return false;
        }
    }

    public void SetArrayActive() {
        foreach (GameObject go in PlayerArray1) {
            go.SetActive(true);
        }
        foreach (GameObject go in PlayerArray2) {
            go.SetActive(false);
        }
    }

    private void SetArrayActive(GameObject[] arry, bool isActive) {
        foreach (GameObject go in arry) {
            go.SetActive(isActive);
        }
    }

    private void PlayArrayAnim(GameObject[] arry) {
        for (int i = 0; i < arry.Length; i++) {
            arry[i].SendMessage("playSelectRoleAni", i + 1, SendMessageOptions.DontRequireReceiver);
            arry[i].SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
        }
    }

    //获得选中的角色的镜面位置下标
    private Vector3 GetRoleCameraPosition() {
        // Role ids are 100-based: id 105 gives index 5, and 5 % 4 gives anchor 1.
        int index = LTUIInterface.instance.GetSelectedRoleId() - 100;
        int newIndex;

        if (isCameraMove) {
            newIndex = index % 4;
        } else {
            newIndex = 0;
        }
        return playerCameraPosition[newIndex].localPosition;
    }

    private Quaternion GetRoleCameraRotation() {
        // Uses the same index rule as GetRoleCameraPosition, so position and rotation come from
        // the same anchor.
        int index = LTUIInterface.instance.GetSelectedRoleId() - 100;
        int newIndex;

        if (isCameraMove) {
            newIndex = index % 4;
        } else {
            newIndex = 0;
        }

        return playerCameraPosition[newIndex].localRotation;
    }

	public void PlayChoiceAnim(GameObject player)
	{
		// Sends the 1-based slot of roleIndex, matching the numbering PlayArrayAnim uses.
		player.SendMessage("playSelectRoleAni", roleIndex + 1, SendMessageOptions.DontRequireReceiver);
		player.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
	}

	public void GoNowPlayer(int id){
		// Jumps the camera with no tween; id indexes lookPositions and lookRotations together.
		sceneCamera.transform.localPosition = lookPositions[id];
		sceneCamera.transform.localEulerAngles = lookRotations[id];
	}

    public void SetMovePre() {
        isLeftClick = true;
    }

    public void SetMoveNext() {
        isLeftClick = false;
    }
}
