/// <summary>
/// 屏幕页面ID
/// </summary>
public enum ScreenViewEnum
{
    /// <summary>
    /// These values are page IDs; adding a page needs a new explicit value.
    /// </summary>
    None = 0,
    Logo=1,
    Login=2,
    Main=3,
    Exchange=4,
    Guide=5,
    GotoGame=6,
    DogRace=7
}


/// <summary>
/// Values are explicit and out of order, so lookups must go by value, not by position.
/// </summary>
public enum TributeTypeEnum
{
    /// <summary>
    /// 画
    /// </summary>
    Hua = 1,
    /// <summary>
    /// 果
    /// </summary>
    Guo = 2,
    /// <summary>
    /// 香
    /// </summary>
    Xiang = 3,
    /// <summary>
    /// 油
    /// </summary>
    You = 5,
    /// <summary>
    /// 碗
    /// </summary>
    Bei = 6,
    /// <summary>
    /// 蜡烛
    /// </summary>
    LaZhu = 8,
    /// <summary>
    /// 屏风
    /// </summary>
    PingFeng = 7,
    /// <summary>
    /// 桌
    /// </summary>
    Zhuo = 10,
    /// <summary>
    /// 灯
    /// </summary>
    Deng = 9,

}
