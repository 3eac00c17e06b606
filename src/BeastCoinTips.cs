/// <summary>A "+coins" text that rises from FromPos and hides; reused once it has hidden (Available).</summary>
public class BeastCoinTips : RisingTip
{
    public UILabel NumLbl;
    public UnityEngine.Vector3 FromPos;

    public bool Available { get { return Hidden; } }

    public void Show(int num)
    {
        Rise(NumLbl, "+" + num, FromPos);
    }
}
