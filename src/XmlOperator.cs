/*
 * Stores a UserData record as XML in a file under Application.dataPath and shows it through
 * immediate-mode GUI buttons. Start writes a default record only if the file does not exist yet.
 * The save button rewrites the file with fixed values. The load button parses the file line by
 * line into myData and shows the first record's four fields. SerializeObject and DeserializeObject
 * convert between UserData and a UTF-8 XML string.
 */
using System.Xml;
using System.Xml.Serialization;

using System.IO;
using System.Text;
using UnityEngine;

public class UserData
{
	public CeshiData _iUser = new CeshiData();
	private void _UserData() { }
}

public class CeshiData
{
	public string Ceshi1;
	public string Ceshi2;
	public float Ceshi3;
	public int Ceshi4;
}

public class XmlOperator : MonoBehaviour
{
	private string _FileName = "CeshiData.xml";
	private string _FileLocation;
	private string _data;

	/// <summary>
	/// Holds up to ten records, one per line read by Load.
	/// </summary>
	private UserData[] myData = new UserData[10];
	private UserData tempData = new UserData();

	private int i = 0;

	private int ShowData = 0;
	//数据类----------------------

	private string c1;
	private string c2;
	private float c3;
	private int c4;

	private GUISkin GUISkin1;

	void Awake()
	{
		_FileLocation = Application.dataPath;
	}

	void Start()
	{
		FirstSave();
	}

	private void FirstSave()
	{
		//第一次游戏创建存档

		tempData._iUser.Ceshi1 = "中文测试";
		tempData._iUser.Ceshi2 = "?";
		tempData._iUser.Ceshi3 = 0f;
		tempData._iUser.Ceshi4 = 0;

		//检测是否有存档
		FileInfo t = new FileInfo(_FileLocation + "/" + _FileName);
		// Writing only when the file is absent keeps an existing save from being overwritten at
		// start.
		if (!t.Exists)
		{
			StreamWriter sw;
			sw = t.CreateText();
			_data = SerializeObject(tempData);
			sw.WriteLine(_data);
			sw.Close();
		}
	}

	private void Save(string sc1, string sc2, float sc3, int sc4)
	{
		tempData._iUser.Ceshi1 = sc1;
		tempData._iUser.Ceshi2 = sc2;
		tempData._iUser.Ceshi3 = sc3;
		tempData._iUser.Ceshi4 = sc4;


		FileInfo t = new FileInfo(_FileLocation + "/" + _FileName);
		// Deleting first means CreateText starts from an empty file.
		t.Delete();
		StreamWriter sw;
		sw = t.CreateText();

		_data = SerializeObject(tempData);

		// The same serialized record is written on ten lines, one per slot of myData.
		for (i = 0; i < 10; i++)
		{
			sw.WriteLine(_data);
		}
		sw.Close();
	}

	private void Load()
	{
		//吧读取出来得数据放进我们建立得UserData数组中
		StreamReader sr = File.OpenText(_FileLocation + "/" + _FileName);
		i = 0;
		while (true)
		{
			string temp = sr.ReadLine();
			// Reading stops at end of file or when the array is full, so extra lines are ignored.
			if (temp == null || i >= myData.Length)
				break;

			_data = temp;
			// Each line is deserialized on its own, so every line has to hold one complete XML
			// document.
			myData[i] = (UserData)DeserializeObject(_data);
			i++;
		}
		sr.Close();
	}



	private void OnGUI()
	{
		GUI.skin = GUISkin1;
		if (GUI.Button(new Rect(0, 0, 100, 40), "save"))
		{
			Save("ceshi1", "测试2", 1.23f, 50);
		}
		if (GUI.Button(new Rect(200, 0, 100, 40), "load"))
		{
			Load();
			// Setting the flag after Load makes the labels below draw on every later GUI pass.
			ShowData = 1;
		}

		if (ShowData == 1)
		{
			GUI.Label(new Rect(170, 170, 100, 50), myData[0]._iUser.Ceshi1);
			GUI.Label(new Rect(270, 170, 100, 50), myData[0]._iUser.Ceshi2);
			GUI.Label(new Rect(370, 170, 100, 50), myData[0]._iUser.Ceshi3 + "");
			GUI.Label(new Rect(470, 170, 100, 50), myData[0]._iUser.Ceshi4 + "");
		}
	}
	//序列化
	string UTF8ByteArrayToString(byte[] characters)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}

	byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return (byteArray);
	}

	string SerializeObject(object pObject)
	{
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		// The serializer is built for UserData whatever object is passed in.
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		// BaseStream is the same memory stream the writer filled, so ToArray returns the
		// serialized bytes.
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		return (XmlizedString);
	}

	//反序列化
	object DeserializeObject(string pXmlizedString)
	{
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		// The stream holds the string re-encoded as UTF-8, matching the encoding used when saving.
		return xs.Deserialize(memoryStream);
	}


}
