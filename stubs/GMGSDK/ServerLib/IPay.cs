// Stands in for the publisher's SDK: ServerLib's billing base, which the channel adapter (PAY_GP) fills in.
// This channel has no operator billing, no telecom card users and no more-games page.
public abstract class IPay
{
    public abstract void doInitPayment();
    public abstract void startPayment(int _chargeIndex);
    public abstract void exitGame();
    public abstract string getAbout();
    public abstract string getHelp();

    public virtual bool isHaveInternet => GMGSDK.Online;
    public virtual bool IsSpecialUser => false;
    public virtual bool isCUCard() => false;
    public virtual bool IsCMUser() => false;
    public virtual bool haveMoreGame() => false;
    public virtual void startMoreGame() => GMGSDK.Log("startMoreGame: no more-games page");
    public virtual void InitOperator() => GMGSDK.Log("InitOperator: no operator billing");
    public virtual void InitPlayRec() => GMGSDK.Log("InitPlayRec: no recorder");
}
