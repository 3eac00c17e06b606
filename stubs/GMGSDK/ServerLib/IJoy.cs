// Stands in for the publisher's SDK: ServerLib's account base, which the channel adapter (Joy_GP) fills in.
public abstract class IJoy : AldeniaSDK
{
    public abstract void doInitJoy(int appId);
}
