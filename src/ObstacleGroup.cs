/*
 * Streams a group's obstacles, props, coin pickup groups and camera recorders around the player at
 * runtime, and in the editor turns child objects into serialized data and back. ShowObstacles
 * sorts the obstacle records, allocates per-record slots and sets startShow. Update then takes
 * each record from SpawnManager when the player comes near and returns it once it falls behind.
 * PutbackObstacles returns everything and notifies the parent Obstacles. obstacleInfoList,
 * obstacleObjs and obstacleComps share indices, so sorting must come before the slots are filled.
 * CreateObstacleGroup rebuilds arrays and children from ObstacleGroupData, and SerializeObstacles
 * with TransObstacleGroupData writes them back.
 */
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class ObstacleGroup : MonoBehaviour
{
	//存储被编辑后的物件数据及值
	public ObstacleComponentFieldInfo[] obstacleInfoList;
	/// <summary>
	/// Index-aligned with obstacleContainers; a slot is null where the matching container was null
	/// when serialized.
	/// </summary>
	public ObstacleContainerFieldInfo[] obstacleContainerList;
	/// <summary>
	/// Live pooled object for each obstacleInfoList index, null before spawning and after Update
	/// returns it to the pool.
	/// </summary>
	private GameObject[] obstacleObjs;
	//存储实例化后的物件资料
	private ObstacleComponent[] obstacleComps;

	//道具位置
	public PropSpawnInfo[] propSpawnInfos;
	/// <summary>
	/// Spawned prop for each propSpawnInfos index, null where the showRate roll failed or the pool
	/// gave nothing.
	/// </summary>
	private GameObject[] props;

	//金币
	public PickupSpawnGroup[] pickupGroups;

	//视野调整
	public CameraParameterRecorder[] cameraParmRecord;

	//物件容器，如果用Spline，那么用继承ObstacleContainer的SplineODV
	public ObstacleContainer[] obstacleContainers;

	//缓存玩家位置
	public Transform playerTrans;

	/// <summary>
	/// Cached in Awake and used for every local-to-world conversion of stored obstacle positions.
	/// </summary>
	public Transform Self;

	//是否启用资料更新
	bool startShow = false;
	//编辑时决定一次性全部显示Spline曲线物件
	bool showAllContainer = false;

	/// <summary>
	/// Together with sortOrder, lets SortGroupObjects skip re-sorting unless the requested
	/// direction differs from the last sort.
	/// </summary>
	private bool isSorted = false;
	private bool sortOrder = false;
	/// <summary>
	/// Scratch values reused by Update for each obstacle and pickup group.
	/// </summary>
	Vector3 tempObstaclePosition;
	float tempdistance;


	public void Awake()
	{
		Self = transform;
	}

	public void OnEnable()
	{
		// playerTrans is only filled here, so if no PlayerControl exists when the group is
		// enabled, Update does nothing until playerTrans is set from outside or the group is
		// enabled again.
		if (PlayerControl.self != null)
			playerTrans = PlayerControl.self.tr;
	}

	//每帧检查显示和隐藏物件
	public void Update()
	{
		// Because of ExecuteInEditMode this also runs in the editor, where every frame pins the
		// group to its parent's origin with no rotation and unit scale.
		if (!Application.isPlaying)
		{
			//编辑模式还原
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
			transform.localScale = Vector3.one;
			return;
		}
		if (Master.gameState != GameState.Playing)
		{
			return;
		}

		if (playerTrans == null)
			return;

		// Set by ShowObstacles and cleared by PutbackObstacles.
		if (startShow)
		{
			//在一开始初始化spline容器
			if (showAllContainer)
			{
				// Cleared first so containers are deserialized and initialized only on the first
				// playing frame after ShowObstacles.
				showAllContainer = false;
			if (obstacleContainers != null)
			{
				for (int i = 0; i < obstacleContainers.Length; i++)
				{
					if(obstacleContainers[i] != null)
					{
						obstacleContainers[i].Deserialize(obstacleContainerList[i]);
						obstacleContainers[i].Init();
					}
				}
			}
			}


			for (int i = 0; i < obstacleInfoList.Length; i++)
			{

				// Stored positions are local to the group, so they are converted with the group's
				// current transform each frame.
				tempObstaclePosition = Self.TransformPoint(obstacleInfoList[i].localPosition); 
				if (!obstacleInfoList[i].isSpawned)
				{
					//显示物件
					if(IsShowObstacle(tempObstaclePosition,playerTrans.position, obstacleInfoList[i].useOwnShowDistance, obstacleInfoList[i].showDistance)){
						ShowObstacleByInfo(i);
					}
				}
				else
				{
					//更新隐藏
					if (!obstacleInfoList[i].isHide)
					{
						// Null when the pool returned no object or it has no ObstacleComponent;
						// such entries are never hidden here.
						if (obstacleComps[i] != null)
						{
							//物件自己对象池
							if (obstacleComps[i].isRecycle)
							{
								// An obstacle that flags itself for recycling is returned at once,
								// whatever its distance.
								obstacleInfoList[i].isHide = true;
								SpawnManager.Instance.PutbackSpawnObject(obstacleObjs[i]);
								obstacleObjs[i] = null;
							}
							else
							{
								// Paused obstacles are kept however far behind they are.
								if (!obstacleComps[i].isPause)
								{
									// Uses the live position, because the obstacle may have moved
									// since it spawned.
									tempObstaclePosition = obstacleComps[i].ObstacleTrans.position;

									// First test with distance 0: is the obstacle behind the
									// player at all?
									if (CheckRecycle(tempObstaclePosition, 0))
									{
										//物件是否悬停
										if (obstacleComps[i].obstacleRecycle != null )
										{
											// With an ObstacleRecycle component the obstacle must
											// be more than its distance behind. For example,
											// distance 10 keeps it until it is over 10 units
											// behind along the player's forward axis.
											if(CheckRecycle(tempObstaclePosition,obstacleComps[i].obstacleRecycle.distance)){
												obstacleInfoList[i].isHide = true;
												SpawnManager.Instance.PutbackSpawnObject(obstacleObjs[i]);

												obstacleObjs[i] = null;
											}
										}
										else if(IsHideObstacle(tempObstaclePosition,playerTrans.position))
										{
											// Without ObstacleRecycle, the obstacle is hidden only
											// once it is behind and also beyond the squared hide
											// distance from the player.
											obstacleInfoList[i].isHide = true;
											SpawnManager.Instance.PutbackSpawnObject(obstacleObjs[i]);

											obstacleObjs[i] = null;
										}
									}
								}
							}
						}
					}
				}
			}

			if (pickupGroups != null)
			{
				for (int i = 0; i < pickupGroups.Length; i++)
				{
					// Groups that are already spawned or were created by a trigger are skipped,
					// and trigger-activated groups are left to their trigger.
					if (!pickupGroups[i].isSpawned && !pickupGroups[i].isTriggerCreate && pickupGroups[i].spawnGroupTriggerType != SpawnGroupTriggerType.触发器激活)
					{
						tempObstaclePosition = pickupGroups[i].StartPickupPosition();
						// Custom-distance groups use their own distance and the rest use the map's
						// show distance, both squared below. For example, distance 20 spawns the
						// coins once the start point is within 20 units, which is squared 400.
						tempdistance = pickupGroups[i].spawnGroupTriggerType == SpawnGroupTriggerType.自定义距离激活?pickupGroups[i].distance:MapManager.Instance.showObstacleDistance;
						if (Vector3.SqrMagnitude(tempObstaclePosition - playerTrans.position) < tempdistance *tempdistance )
						{
							pickupGroups[i].ShowPickup();
							// Marked spawned so ShowPickup runs once, until PutbackObstacles
							// clears the flag.
							pickupGroups[i].isSpawned = true;
						}
					}
				}
			}

		}

	}

	//通过info 组件的数据，实例化障碍物
	void ShowObstacleByInfo(int index)
	{
		ObstacleComponentFieldInfo info = obstacleInfoList[index];
		// isSpawned is set before the random roll, so a record that fails the roll is not rolled
		// again until PutbackObstacles resets it.
		info.isSpawned = true;
		info.isHide = false;
		
		// Random.Range(0,101) on ints gives 0 to 100, so the roll runs from 0.00 to 1.00. With
		// randomRate 0.3, a roll of 45 gives 0.45 > 0.3, and the obstacle is skipped and marked
		// hidden.
		if(info.random && (float)Random.Range(0,101) / 100.0f > info.randomRate)
		{
			info.isHide = true;
			return;
		}
		GameObject obj = SpawnManager.Instance.GetSpawnObject(info.obstacleID);

		if (obj != null)
		{
			obj.SetActive(true);

			// Obstacles in a container are parented to it, or to its spline child in play mode;
			// the rest go under the group.
			Transform container = GetObstacleContainerTrans(info.containerId, true);

			obj.transform.parent = container != null ? container : transform;

			ObstacleComponent comp = obj.GetComponent<ObstacleComponent>();
			// Stored even when null so the slot still matches this index.
			this.obstacleComps[index] = comp;
			if (comp != null)
			{
				if (info != null)
					comp.Deserialize(info, true);
				// Init runs after Deserialize so the component starts from the stored record's
				// values.
				comp.Init();
			}
			obstacleObjs[index] = obj;
		}

	}

	/// <summary>
	/// Compares squared distances to avoid a square root. With its own distance 15 the threshold is
	/// 225; otherwise MapManager.sqrtObstacleShowDistance is used as an already squared value.
	/// </summary>
	bool IsShowObstacle(Vector3 obstaclePosition, Vector3 playerPosition, bool useOwnShowDistance,float showDis)
	{
		return Vector3.SqrMagnitude(obstaclePosition - playerPosition) < (useOwnShowDistance? showDis*showDis : MapManager.Instance.sqrtObstacleShowDistance);
	}

	bool IsHideObstacle(Vector3 obstaclePosition, Vector3 playerPosition)
	{
		// The hide threshold is also compared as a squared distance.
		return Vector3.SqrMagnitude(obstaclePosition - playerPosition) > MapManager.Instance.sqrtObstacleHideDistance;
	}

	/// <summary>
	/// The parent's Ground, looked up on the first sort and then reused.
	/// </summary>
	Ground parentGround;
	//将障碍物根据从中点开始距离排序
	void SortGroupObjects(bool isReverse = false)
	{
		//要根据父组件中心点去排序物件
		if (obstacleInfoList != null && obstacleInfoList.Length > 0)
		{
			if (parentGround == null)
				parentGround = transform.parent.GetComponent<Ground>();
			// Without a Ground on the parent, the list is left unsorted.
			if (parentGround == null) return;

			// Sorts by squared distance from the ground's StartPoint. Ascending is the default and
			// descending applies when isReverse is set, so with the default order records nearer
			// the start come first.
			if (!isSorted || isReverse != sortOrder)
			{
				var startPos = parentGround.StartPoint.position;

				// The reverse comparator only swaps p1 and p2.
				if (isReverse)
					System.Array.Sort(obstacleInfoList, delegate (ObstacleComponentFieldInfo p1, ObstacleComponentFieldInfo p2) {
						return Vector3.SqrMagnitude(Self.TransformPoint(p2.localPosition) - startPos).CompareTo(Vector3.SqrMagnitude(Self.TransformPoint(p1.localPosition) - startPos));
						});
				else
					System.Array.Sort(obstacleInfoList, delegate (ObstacleComponentFieldInfo p1, ObstacleComponentFieldInfo p2) {
					return Vector3.SqrMagnitude(Self.TransformPoint(p1.localPosition) - startPos).CompareTo(Vector3.SqrMagnitude(Self.TransformPoint(p2.localPosition) - startPos));
						});

				isSorted = true;
				sortOrder = isReverse;

			}
		}
	}

	//在地形创建时候设置为true
	//在每个ground上会获取障碍物管理器
	public void ShowObstacles()
	{
		// Makes the next playing Update deserialize and initialize containers once.
		showAllContainer = true;


		//排序障碍物，从近到远排序加入数组
        SortGroupObjects(false);

		// Slots are allocated after sorting so they follow the sorted order, and startShow is only
		// turned on when there is something to stream.
		if (this.obstacleInfoList != null && this.obstacleInfoList.Length > 0)
		{
			obstacleObjs = new GameObject[obstacleInfoList.Length];
			obstacleComps = new ObstacleComponent[obstacleInfoList.Length];
			startShow = true;
		}

		if (this.propSpawnInfos != null)
		{
			// Props are decided once per ShowObstacles call and are not re-rolled by Update. Each
			// spawns with probability showRate, so 0.25 spawns it in about a quarter of calls.
			props = new GameObject[propSpawnInfos.Length];
			for (int i = 0; i < propSpawnInfos.Length; i++)
			{
				if (Random.Range(0f, 1f) < propSpawnInfos[i].showRate)
				{
					GameObject item = SpawnManager.Instance.GetSpawnObject(SpawnType.道具, propSpawnInfos[i].spawnID);
					if (item != null)
					{
						item.transform.parent = transform;
						item.GetComponent<PropSpawn>().DeSerialize(propSpawnInfos[i]);

						item.SetActive(true);

						props[i] = item;
					}
				}

			}
		}

		if (pickupGroups != null && pickupGroups.Length > 0)
		{
			// Pickup groups alone are enough to start Update.
			startShow = true;
            List<PickupSpawnGroup> tempGroup = new List<PickupSpawnGroup>();
			for (int i = 0; i < pickupGroups.Length; i++)
			{
                //先放出触发器
				if (!pickupGroups[i].isTriggerCreate)
				{
                    tempGroup.Add(pickupGroups[i]);
				}
			}

		}
	}

    //关闭障碍物，将障碍物放回spawnmanager
	public void PutbackObstacles()
	{
		// Stopping first keeps Update from spawning more while objects are returned.
		startShow = false;

		for (int i = 0; i < obstacleInfoList.Length; i++)
		{
			// Clearing isSpawned lets the next ShowObstacles spawn every record again.
			obstacleInfoList[i].isSpawned = false;
		}
		// Runs synchronously despite its name.
		PutbackObstaclesCoroutine();
	}


	//在每次放回障碍物时，回调函数，检查是否所有障碍物都放回池中
	void PutbackObstaclesCoroutine()
	{

		// Returns every still-live obstacle; entries Update already returned are null.
		if (obstacleObjs != null && obstacleObjs.Length > 0)
		{
			for (int i = obstacleObjs.Length - 1; i >= 0; i--)
			{
				if (obstacleObjs[i] != null)
				{
					SpawnManager.Instance.PutbackSpawnObject(obstacleObjs[i]);
				}
			}
		}

		if (props != null)
		{
			for (int i = 0; i < props.Length; i++)
			{
				// Props moved under another parent are not returned here.
				if (props[i] != null && props[i].transform.parent == Self)
				{
					SpawnManager.Instance.PutbackSpawnObject(props[i]);
				}
			}
		}



		if (pickupGroups != null)
		{
			for (int i = 0; i < pickupGroups.Length; i++)
			{
				// Only spawned groups have pickups to hide, but every group is reset so it can
				// spawn again.
				if (pickupGroups[i].isSpawned)
				{
					for (int j = 0; j < pickupGroups[i].pickupArr.Length; j++)
					{
						pickupGroups[i].HidePickup(j);
					}

				}
				pickupGroups[i].isSpawned = false;
			}
		}


		// Objects added through addPickupSpawnToList are destroyed rather than pooled, and the
		// list is emptied for the next cycle.
		if (addPickupSpawnList.Count > 0)
		{
			var count = addPickupSpawnList.Count;
			for (int i = 0; i < count;i ++)
			{
				addPickupSpawnList[i].GetComponent<PickupSpawn>().DestroySelf();

			}
			addPickupSpawnList.Clear();
		}

		// Tells the parent Obstacles that this group has finished returning its objects.
		Obstacles obs = transform.parent.GetComponent<Obstacles>();
		if (obs != null)
			obs.OnPutbackObstaclesObstacleOver();
	}


    /// <summary>
    /// Extra pickup objects registered at runtime; each must carry a PickupSpawn.
    /// </summary>
    List<GameObject> addPickupSpawnList = new List<GameObject>();

	/// <summary>
	/// Passing isSetParent false leaves the object's parent unchanged, but the object is still
	/// destroyed on putback.
	/// </summary>
	public void addPickupSpawnToList(GameObject spawn, bool isSetParent = true)
	{
		if (isSetParent)
			spawn.transform.parent = transform;

        addPickupSpawnList.Add(spawn);
	}

	//序列化 编辑器模式下使用
	[ContextMenu("SerializeObstacles")]
	public void SerializeObstacles()
	{
		//跟编辑器使用，使用前在prefab上需要处理障碍物组件

		List<ObstacleComponent> Obstacles = new List<ObstacleComponent>();

		ObstacleComponent[] ObstacleCom = this.GetComponentsInChildren<ObstacleComponent>();
		// Includes inactive children so hidden obstacles are serialized too.
		ObstacleComponent[] hideCom = this.transform.GetComponentsInChildren<ObstacleComponent>(true);
		if (hideCom != null)
		{
			for (int i = 0; i < hideCom.Length; i++)
			{
                // Any obstacle with ID 0 stops the whole run before any child is destroyed or any
                // array is replaced.
                if (hideCom[i].obstacleID == 0)
                {
                    HowinLog.Error(hideCom[i].name + " 的 ObstacleID == 0");
                    return;
                }

                Obstacles.Add(hideCom[i]);
			}
		}
		if (Obstacles != null && Obstacles.Count > 0)
		{
			// Each record is written before its object is destroyed, so afterwards these children
			// exist only as data.
			obstacleInfoList = new ObstacleComponentFieldInfo[Obstacles.Count];

			for (int i = Obstacles.Count - 1; i >= 0; i--)
			{
				obstacleInfoList[i] = Obstacles[i].Serialized();

				DestroyImmediate(Obstacles[i].gameObject);
			}

		}

		PropSpawn[] items = this.GetComponentsInChildren<PropSpawn>(true);
		if (items != null && items.Length > 0)
		{

			propSpawnInfos = new PropSpawnInfo[items.Length];

			for (int i = items.Length - 1; i >= 0; i--)
			{
				propSpawnInfos[i] = items[i].Serialize();

				DestroyImmediate(items[i].gameObject);
			}

		}

		//获取金币生成组
		pickupGroups = this.GetComponentsInChildren<PickupSpawnGroup>(true);

		if(pickupGroups != null)
		{
			for (int i = 0; i < pickupGroups.Length; i++)
			{
                ObstacleContainer temp = pickupGroups[i].transform.parent.GetComponent<ObstacleContainer>();
                // Each pickup group records the container it sits under, or 0 when its parent has
                // none.
                pickupGroups[i].containerId = (temp == null) ? 0 : temp.containerId;
				pickupGroups[i].SerializeEditor();
			}
		}

		//存储障碍物容器值
		if (obstacleContainers != null)
		{
			// Keeps the same length as obstacleContainers; null containers leave null slots.
			obstacleContainerList = new ObstacleContainerFieldInfo[obstacleContainers.Length];

			for (int i = 0; i < obstacleContainers.Length; i++)
			{

				if (obstacleContainers[i] != null)
				{
					obstacleContainerList[i] = obstacleContainers[i].Serialized();
				}

			}
		}

		cameraParmRecord = this.GetComponentsInChildren<CameraParameterRecorder>(true);
		if(cameraParmRecord != null && cameraParmRecord.Length>0){
			List<CameraParameterRecorder> tempFilter = new List<CameraParameterRecorder>();
			tempFilter.AddRange(cameraParmRecord);
			// The i-- after RemoveAt re-checks the element that shifted into the removed slot.
			for(int i=0;i<tempFilter.Count;i++){
				//剔除物件上的
				if(tempFilter[i].GetComponent<ObstacleComponent>())
					tempFilter.RemoveAt(i--);
			}
			cameraParmRecord = tempFilter.ToArray();
		}

		// Finally mirrors all arrays into the proxy's data; nothing happens without a
		// DataSerializableProxyBehavior.
		TransObstacleGroupData(GetComponent<DataSerializableProxyBehavior>());

	}



	//反序列化 编辑器模式下使用
	[ContextMenu("DeserializeObstacles")]
	public void DeserializeObstacles()
	{
		if (obstacleInfoList != null && obstacleInfoList.Length > 0)
		{
			// Rebuilds only when the group has no active ObstacleComponent children, so running it
			// twice does not duplicate them.
			if (this.GetComponentsInChildren<ObstacleComponent>() == null || this.GetComponentsInChildren<ObstacleComponent>().Length == 0)
			{
				for (int i = 0; i < obstacleInfoList.Length; i++)
				{
					GameObject item = SpawnManager.Instance.GetSpawnObjectInEdit(obstacleInfoList[i].obstacleID);
					if (item != null)
					{
						// In edit mode the lookup always returns the container's own transform.
						Transform container = GetObstacleContainerTrans(obstacleInfoList[i].containerId, false);

						item.transform.parent = container != null ? container : transform;

						item.transform.localPosition = obstacleInfoList[i].localPosition;
						item.transform.localRotation = obstacleInfoList[i].localRotation;
						item.transform.localScale = obstacleInfoList[i].localScale;

						ObstacleComponent comp = item.GetComponent<ObstacleComponent>();
						comp.Deserialize(obstacleInfoList[i], false);
					}
				}
			}
		}

		if (propSpawnInfos != null)
		{
			// Props are likewise rebuilt only when no active PropSpawn child exists.
			if (this.GetComponentsInChildren<PropSpawn>() == null || this.GetComponentsInChildren<PropSpawn>().Length == 0)
			{
				for (int i = 0; i < propSpawnInfos.Length; i++)
				{
					GameObject item = SpawnManager.Instance.GetSpawnObjectInEdit(SpawnType.道具, propSpawnInfos[i].spawnID);
					if (item != null)
					{
						item.transform.parent = transform;
						item.GetComponent<PropSpawn>().DeSerialize(propSpawnInfos[i]);
					}
				}
			}
		}

		if (pickupGroups != null)
		{
			// Pickups are rebuilt only when no active PickupSpawn exists.
			if (this.GetComponentsInChildren<PickupSpawn>() == null || this.GetComponentsInChildren<PickupSpawn>().Length == 0)
			{
				for (int i = 0; i < pickupGroups.Length; i++)
				{
					pickupGroups[i].DeserializeEditor();
				}
			}

		}
	
	}

	//通过容器编号，取得容器Transform
	public Transform GetObstacleContainerTrans(int id, bool isPlaying)
	{
		// Returns the first container with the given id, or null, in which case callers parent to
		// the group.
		if (obstacleContainers != null)
		{
			for (int i = 0; i < obstacleContainers.Length; i++)
			{
				if (obstacleContainers[i] != null && obstacleContainers[i].containerId == id)
				{

					// Move-type containers, and every container in the editor, take children
					// directly; spline containers in play mode hand out their spline child.
					if (obstacleContainers[i].type == ContainerType.MoveObstacleAttribute || !isPlaying)
					{
						return obstacleContainers[i].transform;
					}
					else
					{
						obstacleContainers[i].AddChildInSplineMode();
						return obstacleContainers[i].Child;
					}

				}
			}
		}

		return null;
	}

	//创建金币控制节点
	public void CreateCoinSpline()
	{
		GameObject coinMng = new GameObject("金币");
		coinMng.transform.parent = transform;
		coinMng.transform.localPosition = Vector3.zero;
		coinMng.transform.localRotation = Quaternion.identity;
		coinMng.transform.localScale = Vector3.one;
		coinMng.layer = LayerMask.NameToLayer("Item");
		// SpawnCreater is then added by type name, so it must be resolvable through
		// System.Type.GetType.
		PickupSpawnGroup pickup = coinMng.AddComponent<PickupSpawnGroup>();
		//加载SpawnCreater
		coinMng.AddComponent(System.Type.GetType("SpawnCreater"));
		List<PickupSpawnGroup> temp = new List<PickupSpawnGroup>();
		if (pickupGroups != null && pickupGroups.Length > 0)
		{
			temp.AddRange(pickupGroups);
		}
		temp.Add(pickup);
		// The new group is appended so serialization and streaming both see it.
		pickupGroups = temp.ToArray();
	}

	//创建镜头视野调整
	public void CreateCameraParameterRecored()
	{
		GameObject cameraSetting = new GameObject("替换相机参数");
		cameraSetting.transform.parent = transform;
		cameraSetting.layer = LayerMask.NameToLayer("Obstacle");
		cameraSetting.transform.localPosition = Vector3.zero;
		cameraSetting.transform.localRotation = Quaternion.identity;
		cameraSetting.transform.localScale = Vector3.one;
		// Not added to cameraParmRecord; SerializeObstacles finds it among the children.
		CameraParameterRecorder cameraRecord = cameraSetting.AddComponent<CameraParameterRecorder>();
		// TransObstacleGroupData saves this trigger sphere's center and radius with the recorder.
		SphereCollider sc = cameraSetting.AddComponent<SphereCollider>();
		sc.isTrigger = true;
	}

	//创建障碍物容器，总共两种模式
	public void CreateObstacleContainer()
	{
        
		GameObject container = new GameObject();
		container.transform.parent = transform;
		container.transform.localPosition = Vector3.zero;
		container.transform.localRotation = Quaternion.identity;
		container.transform.localScale = Vector3.one;
		BoxCollider boxColl = container.AddComponent<BoxCollider>();
		container.layer = LayerMask.NameToLayer("Obstacle");

		boxColl.isTrigger = true;
		//判断是否用触发器方式去检查是否使用模式
		ObstacleContainer obstacle = container.AddComponent<ObstacleContainer>();
		List<ObstacleContainer> temp = new List<ObstacleContainer>();
		if (obstacleContainers != null && obstacleContainers.Length > 0)
		{
			temp.AddRange(obstacleContainers);
		}
		temp.Add(obstacle);
		obstacleContainers = temp.ToArray();

		// All containers are renumbered by array position, so with two existing ones the new one
		// gets id 3, and earlier ids are rewritten too.
		for (int i = 0; i < obstacleContainers.Length; i++)
		{
            obstacleContainers[i].name = "障碍组容器" + (i + 1);
            obstacleContainers[i].containerId = i + 1;
		}

	}


	public void TransObstacleGroupData(DataSerializableProxyBehavior target)
	{
		if(target == null)
			return ;

		// The proxy's data must be an ObstacleGroupData or the cast throws.
		var data = (ObstacleGroupData)target.GetDataSerializable();

		//将FieldInfo数据转化到序列化数据中
		if(obstacleInfoList != null){
			data.obstacleInfoList = new ObstacleComponentFieldInfoData[obstacleInfoList.Length];
			for(int i=0;i<obstacleInfoList.Length;i++){
				// Null records stay null in the data array.
				if(obstacleInfoList[i] != null){
					data.obstacleInfoList[i] = obstacleInfoList[i].Serialize();
				}
			}
		}

		if(obstacleContainerList != null){

			data.obstacleContainerList = new ObstacleContainerFieldInfoData[obstacleContainerList.Length];
			for(int i=0;i<obstacleContainerList.Length;i++){
				if(obstacleContainerList[i] != null){
					data.obstacleContainerList[i] = obstacleContainerList[i].Serialize();
				}
			}
		}

		if(propSpawnInfos != null){

			data.propSpawnInfos = new PropSpawnInfoData[propSpawnInfos.Length];
			for(int i=0;i<propSpawnInfos.Length;i++){
					data.propSpawnInfos[i] = propSpawnInfos[i].Serialize();
			}
		}

		if(pickupGroups != null){
			data.pickupGroups = new PickupSpawnGroupData[pickupGroups.Length];
			for(int i=0;i<pickupGroups.Length;i++){

				data.pickupGroups[i] = pickupGroups[i].Serialize();

			}
		}

		if(cameraParmRecord != null){
			data.cameraParameterRecord = new CameraParameterRecorderData[cameraParmRecord.Length];
			for(int i=0;i<cameraParmRecord.Length;i++){
				data.cameraParameterRecord[i] = cameraParmRecord[i].Serialize();
				// Each recorder needs a SphereCollider, whose center and radius are stored with
				// it.
				SphereCollider sc = cameraParmRecord[i].GetComponent<SphereCollider>();
				data.cameraParameterRecord[i].colliderCenter = sc.center;
				data.cameraParameterRecord[i].colliderRadius = sc.radius;
			}
		}
	}



	public void TransObstacleGroup()
	{
		var target = GetComponent<DataSerializableProxyBehavior>();
		if(target == null)
			return ;
		var data = (ObstacleGroupData)target.GetDataSerializable();
		// An edit-mode rebuild, so containers hand out their own transforms.
		CreateObstacleGroup(data, false);

	}

	/// <summary>
	/// Creates the obstacle group.
	/// 创建障碍组
	/// </summary>
	/// <param name="data">Data.</param>
	/// <param name="isPlaying">If set to <c>true</c> is playing.</param>
public void CreateObstacleGroup(ObstacleGroupData data,bool isPlaying)
	{
		// Null arrays in the data become empty arrays, so later code can read Length without null
		// checks.
		if(data == null)
			return ;

		if(data.obstacleInfoList != null){
		obstacleInfoList = new ObstacleComponentFieldInfo[data.obstacleInfoList.Length];
		for(int i=0;i<obstacleInfoList.Length;i++){
				obstacleInfoList[i] = new ObstacleComponentFieldInfo();
			obstacleInfoList[i].Deserialize(data.obstacleInfoList[i]);
		}
		}else{
            obstacleInfoList = new ObstacleComponentFieldInfo[0];
		}
		//ObstacleContainer
		if(data.obstacleContainerList != null){
		obstacleContainerList = new ObstacleContainerFieldInfo[data.obstacleContainerList.Length];
			// Filled once per index, nulls included, keeping obstacleContainers aligned with
			// obstacleContainerList.
			List<ObstacleContainer> tempContainers = new List<ObstacleContainer>();
		for(int i=0;i<obstacleContainerList.Length;i++){
				ObstacleContainer containerScript = null;
			if(data.obstacleContainerList[i] != null){
				obstacleContainerList[i] = new ObstacleContainerFieldInfo();
				obstacleContainerList[i].Deserialize(data.obstacleContainerList[i]);
		
					GameObject container = new GameObject();
					container.transform.parent = transform;
					BoxCollider boxColl = container.AddComponent<BoxCollider>();
					container.layer = LayerMask.NameToLayer("Obstacle");
					boxColl.isTrigger = true;
					//判断是否用trigger方式
					containerScript = container.AddComponent<ObstacleContainer>();
					containerScript.name = "障碍组容器" + (i + 1);
					// The id comes from the data rather than the position, so saved containerId
					// values still match.
					containerScript.containerId = data.obstacleContainerList[i].containerId;
					
					// Both attribute objects are created before Deserialize fills them.
					containerScript.moveObstacleAttribute = new MoveObstacleAttribute();
					containerScript.splineObstacleAttribute = new SplineObstacleAttribute();
					containerScript.Deserialize(obstacleContainerList[i]);
				}

					tempContainers.Add(containerScript);
			}
			obstacleContainers = tempContainers.ToArray();
		}else{

					obstacleContainerList = new ObstacleContainerFieldInfo[0];
		}
		//PropSpawnInfo
		if(data.propSpawnInfos != null){
		propSpawnInfos = new PropSpawnInfo[data.propSpawnInfos.Length];
		for(int i=0;i<propSpawnInfos.Length;i++){
					propSpawnInfos[i] = new PropSpawnInfo();
					propSpawnInfos[i].Deserialize(data.propSpawnInfos[i]);
		}
		}else{
            propSpawnInfos = new PropSpawnInfo[0];
		}
		//pickup group
		if(data.pickupGroups != null){
			pickupGroups = new PickupSpawnGroup[data.pickupGroups.Length];
			for(int i=0;i<pickupGroups.Length;i++){
				GameObject obj = new GameObject(data.pickupGroups[i].name);
				// Containers are built before pickup groups so this lookup can find them.
				Transform temp = GetObstacleContainerTrans(data.pickupGroups[i].containerId, isPlaying);
				obj.transform.parent =temp == null ? transform : temp ;
				obj.layer = LayerMask.NameToLayer("Item");
				pickupGroups[i] = obj.AddComponent<PickupSpawnGroup>();
				pickupGroups[i].Deserialize(data.pickupGroups[i], isPlaying);
				

			}
		}else{
            pickupGroups = new PickupSpawnGroup[0];
		}

		//CameraParameterInfo
		if(data.cameraParameterRecord != null){
			cameraParmRecord = new CameraParameterRecorder[data.cameraParameterRecord.Length];
			for(int i=0;i<cameraParmRecord.Length;i++){
				GameObject obj = new GameObject(data.cameraParameterRecord[i].name);
				cameraParmRecord[i] = obj.AddComponent<CameraParameterRecorder>();

				SphereCollider sc = obj.AddComponent<SphereCollider>();
				sc.center = data.cameraParameterRecord[i].colliderCenter;
				sc.radius = data.cameraParameterRecord[i].colliderRadius;
				sc.isTrigger = true;
			cameraParmRecord[i].Deserialize(data.cameraParameterRecord[i]);
				// In play mode, recorders of this type go under the group's parent; all others
				// stay under the group.
				if(isPlaying && cameraParmRecord[i].type == CameraParameterRecorder.CameraRecorderType.适用于所有障碍方案)
				{
					obj.transform.parent = transform.parent;
				}
				else
				{
					obj.transform.parent = transform;
				}
			obj.layer = LayerMask.NameToLayer("Obstacle");
				// Local values are applied after parenting, so they are relative to whichever
				// parent was chosen.
				obj.transform.localPosition = data.cameraParameterRecord[i].localPosition;
				obj.transform.localRotation = data.cameraParameterRecord[i].localRotation;
				obj.transform.localScale = data.cameraParameterRecord[i].localScale;
			}
		}else{
            cameraParmRecord = new CameraParameterRecorder[0];
		}


	}

    bool CheckRecycle(Vector3 obstaclePos,float dis)
    {
        // True when the obstacle lies more than |dis| behind the player along the player's forward
        // direction. With forward (0,0,1) and the obstacle 5 units behind, the dot product is -5,
        // which is < -3 for dis 3.
        return (Vector3.Dot(obstaclePos - playerTrans.position, playerTrans.forward) < -Mathf.Abs(dis));
    }

}
