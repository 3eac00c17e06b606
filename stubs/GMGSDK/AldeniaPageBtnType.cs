// Stands in for the publisher's SDK: the button names of its page log.
public enum AldeniaPageBtnType
{
    购买按钮,
}
