// Stands in for the publisher's SDK page jumps (UserJumpAPI): the privacy policy and the terms of service are the
// SDK's own pages, outside the game; here the jump goes to the SDK's log, as its other pages do.
public static class UserJumpAPI
{
    public static void jumpUserprivacyPage() => GMGSDK.Log("jumpUserprivacyPage: the privacy policy page");

    public static void jumpUserServerPage() => GMGSDK.Log("jumpUserServerPage: the terms of service page");
}
