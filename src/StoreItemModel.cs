using UnityEngine;

//商城model
public class StoreItemModel{
	public int ID;//ID
	public string bigIconName;//商城道具大图标名称
	public string smallIconName; //客户端本地道具小图标名称
	/// <summary>
	/// Held as a string, so it must be parsed before any arithmetic.
	/// </summary>
	public string price;//价格
	public string title;//商品名称
	public string description;//商品介绍
	public string buttonIconName;//购物车图标名称
	public int itemId;
	public int count;
	public string desc;
	public string iconConfirm;
}
