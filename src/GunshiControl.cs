/// <summary>A stone that rolls down the road towards the runner once it comes near, as GunMuControll's log does.</summary>
public class GunshiControl : GunMuControll
{
}
