// Stands in for the publisher's SDK: the kinds of ad it plays.
public enum PushType
{
    AD,
    VEDIO,
    PushVideo = VEDIO,
}
