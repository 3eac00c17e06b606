/*
 * Holds a list of OpponentInfo entries, each with a life count and a minimum and maximum time, and
 * returns those values by index. creadOpponentCFG writes a skeleton XML file under
 * Application.dataPath when none exists. CreateOpponentCFG and loadOpponentCFG save and load the
 * list through FileUtil.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

public class OppnnentManager : MonoBehaviour {

	List<OpponentInfo> configs = new List<OpponentInfo>();

	public OppnnentManager self;
	// Use this for initialization
	void Awake () {
		self = this;
	}

	OpponentInfo opponentiffo = new OpponentInfo();	
	public class OpponentInfo {
		/// <summary>
		/// These defaults (1 life, 20 and 30) apply to entries whose values are not set elsewhere.
		/// </summary>
		public int OpponentLife = 1;
		public float limitMinTime = 20;
		public float LimitMaxTime = 30;
	}

	void creadOpponentCFG ()
	{
		string path = Application.dataPath+"/Resources/data/OpponnetConfig.xml";
		if (!File.Exists (path)) {
			// Writes a root ArrayofOpponent element holding three empty child elements with no
			// values. An existing file is left untouched.
			XmlDocument xmlDoc = new XmlDocument ();
			XmlElement opponentType = xmlDoc.CreateElement ("ArrayofOpponent");
			XmlElement opponentLife = xmlDoc.CreateElement ("OpponentLife");
			XmlElement LimitMinTime = xmlDoc.CreateElement ("LimitMinTime");
			XmlElement LimitMaxTime = xmlDoc.CreateElement ("LimitMaxTime");
			opponentType.AppendChild (opponentLife);
			opponentType.AppendChild (LimitMinTime);
			opponentType.AppendChild (LimitMaxTime);
			xmlDoc.AppendChild (opponentType);
			xmlDoc.Save (path);
		}

	}

	void CreateOpponentCFG ()
	{
		string name = "OpponnetConfig";
		FileUtil.writeConfigToFile< List<OpponentInfo>> (name, configs, false);
	}

	void loadOpponentCFG ()
	{
		
		string path = Application.dataPath + "Resources\\dataOpponnetConfig.xml";
		FileUtil.loadConfig<List<OpponentInfo>> (path, ref configs, null, false);
	}

	public int getCurOpponentLife (int index)
	{
		// configs is indexed directly, so an index outside 0..Count-1 throws
		// ArgumentOutOfRangeException.
		return configs [index].OpponentLife;
	}

	public float getCurLimitMinTime (int index)
	{
		return configs [index].limitMinTime;
	}

	public float getCurLimitMaxTime (int index)
	{
		return configs [index].LimitMaxTime;
	}
}
