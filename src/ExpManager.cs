/*
 * Keeps each role's experience and level in PlayerUtils storage, under keys built from the role
 * id. Ids of 100 or more are lowered by 100, so role 105 shares role 5's record. curLevel and
 * curExp are not cached: every read and write goes to storage for RoleManager's current role.
 * AddExp carries levels up using expConfig as the experience each level needs, and it stops at
 * level 69.
 */
using UnityEngine;

public class ExpManager : MonoBehaviour {
    public static ExpManager instance;

    public int[] expConfig;
    public int curLevel {
        get {
            return GetRoleExpLevel(RoleManager.instance.cur_RoleId);
        }
        set {
            SaveRoleExpLevel(RoleManager.instance.cur_RoleId, value);
        }
    }
    public int startGameLevel;

	private int curExp {
        get {
           return GetRoleExp(RoleManager.instance.cur_RoleId);
        }
        set {
            SaveRoleExp(RoleManager.instance.cur_RoleId, value);

        }
    }

    void Awake() {
        instance = this;
    }

	public void Start () {
        ReadData();
	}

    public void ReadData() {
        curLevel = GetRoleExpLevel(RoleManager.instance.cur_RoleId);
        curExp = GetRoleExp(RoleManager.instance.cur_RoleId);
    }

    //点数
    public void AddExp(float exp) {
        // Lowers a stored level above 69 before it indexes expConfig.
        if (curLevel > 69) {
            curLevel = 69;
        }
        int levelScore = expConfig[curLevel];

        // Example: at level 3 with expConfig[3] = 100 and 40 stored, adding 150.7 floors to 150
        // and gives 190. The loop moves to level 4 with 90 left, then tests against expConfig[4].
        curExp +=  Mathf.FloorToInt(exp);

        // At level 69 the loop stops, so further experience keeps accumulating without a level
        // change.
        while (curLevel < 69 && curExp >= levelScore) {
            curLevel += 1;
            curExp -= levelScore;
            levelScore = expConfig[curLevel];
        }

        SaveRoleExpLevel(RoleManager.instance.cur_RoleId, curLevel);
        SaveRoleExp(RoleManager.instance.cur_RoleId, curExp);
    }

    /// <summary>
    /// Returns stored experience as a fraction of the current level's requirement, capped at 1. A
    /// 0/0 NaN with a zero requirement yields 0.
    /// </summary>
    public float GetCurLevelPercent(int roleId) {
        float valueLevel = expConfig[GetRoleExpLevel(roleId)];
        int roleExp = GetRoleExp(roleId);
        if (float.IsNaN(roleExp / valueLevel))
            return 0;
        return Mathf.Min(1, (float)roleExp / (float)valueLevel);
    }



    public int GetRoleExp(int _roleID) {
        if (_roleID >= 100) {
            _roleID -= 100;
        }
        
        return PlayerUtils.GetInt("roleExp" + _roleID, 0);
    }

    public void SaveRoleExp(int _roleID, int _exp) {
        if (_roleID >= 100) {
            _roleID -= 100;
        }
        PlayerUtils.Save("roleExp" + _roleID, _exp);
    }

    public int GetRoleExpLevel(int _roleID) {
        if (_roleID >= 100) {
            _roleID -= 100;
        }

        return PlayerUtils.GetInt("roleLevel" + _roleID, 0);
    }

    public void SaveRoleExpLevel(int _roleID, int _exp) {
        if (_roleID >= 100) {
            _roleID -= 100;
        }

        PlayerUtils.Save("roleLevel" + _roleID, _exp);
    }
}
