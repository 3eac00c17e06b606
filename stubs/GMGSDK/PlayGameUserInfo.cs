// Stands in for the publisher's SDK: the Google Play Games player record (no account signs in here).
public class PlayGameUserInfo
{
}
