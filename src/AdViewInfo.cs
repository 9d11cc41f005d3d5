/// <summary>
/// 广告加载与观看状态，只在本次运行中有效
/// </summary>
public class AdViewInfo
{
    /// <summary>
    /// Every new instance starts with all flags false and LastLoadAdTime zero.
    /// </summary>
    public bool IsLoadingAD;        //正在加载广告
    public bool IshavelocalAd;      //已有加载好的广告
    public bool IsViewAd;           //广告已看完
    public float LastLoadAdTime;    //上次加载广告的时间(Time.time)
}
