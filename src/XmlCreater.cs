/*
 * Editor helpers, each run from a component context menu: they take a config list already held by
 * a manager singleton, set one field to the same value on every entry, and write the whole list
 * back to its named config file.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
//***************************XML创建工具*******************************//

public class XmlCreater : MonoBehaviour {

	private const string tipConfigName = "LevelModelTipConfig";
	public static XmlCreater _instance;

	public void Initialize(){}
		
	public static XmlCreater instance
	{
		get
		{
			if(_instance==null)
			{
				_instance = new XmlCreater();
			}
			return _instance;
		} 
	}

    [ContextMenu("创建装备配置")]
    private void CreateEquipConfig()
    {
        List<EquipmentConfig> equips=EquipmentManager.instance.equips;
        for(int i=0;i<equips.Count;i++)
        {
            
			// Entries are changed in place, so the manager's loaded list also holds the new path
			// after writing.
			equips[i].levelsModel="Players/Equip/Equip_1";
        }

		FileUtil.writeConfigToFile<List<EquipmentConfig>> ("EquipmentConfig", equips);

    }

	[ContextMenu("生成剧情配置文件")]
	public void CreateStoryConfig()
	{
		List<StoryConfig> scs=StoryManager.instance.scs;
        for(int i=0;i<scs.Count;i++)
        {
            scs[i].RoleName="泰罗·奥特曼";
        }
        FileUtil.writeConfigToFile<List<StoryConfig>>("StoryConfig", scs);
	}

    [ContextMenu("生成在线奖励文件")]
    public void CreateOnlineRewardConfig()
    {
        List<OnlineRewardData> OnlineRewardDatas = Online_Reward_Mananger.instance.rewardDatas;

        for (int i = 0; i < OnlineRewardDatas.Count; i++)
        {
            OnlineRewardDatas[i].priceID = 3;

        }
        FileUtil.writeConfigToFile<List<OnlineRewardData>>("Online_Reward_Config", OnlineRewardDatas);
    }

}
