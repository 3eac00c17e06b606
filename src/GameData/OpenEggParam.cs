namespace GameData
{
    /// <summary>The draw's data side: what a draw is for.</summary>
    public static class OpenEggParam
    {
        public enum OpenEggReason
        {
            Normal,
            Equip,
            Weapon,
        }
    }
}
