public enum ActivityType
{
    //类型说明： 0争霸赛  1玩具赛  2话费赛
    争霸赛 = 0,
    玩具赛 = 1,
    话费赛 = 2,
}
