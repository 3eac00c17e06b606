// Stands in for the publisher's SDK: the page names of its page log.
public enum AldeniaPageType
{
    商店界面,
}
