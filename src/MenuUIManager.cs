using UnityEngine;

public class MenuUIManager : MonoBehaviour
{
	public static MenuUIManager self;

	public GameObject MenuUI;

	public GameObject SelectRoleUI;

	public GameObject UpgradeUI;

	public GameObject UpgradeMaxUI;

	public GameObject ExitUI;

	// Use this for initialization
	void Start () {
		// The static reference is set only in Start, so any caller reaching MenuUIManager.self
		// before this object's Start has run gets null.
		self = this;
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="obj"></param>
    public void ShowPanel(GameObject obj) 
    {
            obj.SetActive(true);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    /// <param name="obj"></param>
    public void HidePanel(GameObject obj) 
    {
        obj.SetActive(false);
    }

    void ShowUpgradeMaxUI(){
        ShowPanel(UpgradeMaxUI);
        // The panel is activated first because SendMessage only reaches Flush on enabled
        // components, and without a receiver it logs an error.
        UpgradeMaxUI.SendMessage("Flush");
    }

    void CloseUpgradeMaxUI(){
        HidePanel(UpgradeMaxUI);
    }
}
