/*
 * Field-only summary of one level, with its reward items, an open flag and a link to its full
 * message.
 */
using System.Collections.Generic;

public class ModelLevelSimpleMessage
{
    public int id;//序号ID
    public string iconSpriteName;//予以显示的模块化的标题图标名称
    public int starNumber;//精通星级
    public string target;//词条
    public int physicalConsumption;
    public List<Item> Gift_Package_Reward;
    public bool isOpen;
    public ModelLevelMessage Full_Message;
}
