/*
 * Holds one bonus and returns either a fixed value or one that grows with level.
 */
using UnityEngine;

public class AdditionAttr {
	public int id;
	public int type; //0:升级类型加成,1:技能加成,2:人物加成
	public float additionStart = 0.01f;
	public float additionAddByLevel = 0.01f;
	public float additionValue = 0;
	public int isAddByLevel;

	public void Init(){

	}

	public float GetAdditionValue(int _level = 0) {
		
		if (isAddByLevel == 0) {
			return additionValue;
		}else{
			// Level 1 or below yields additionStart; with the defaults, level 3 gives 0.01 + 0.01
			// * 2 = 0.03.
			_level--;
			if(_level<0){_level = 0;}
			return additionStart + (additionAddByLevel * _level);

		}
		
		
	}

}
