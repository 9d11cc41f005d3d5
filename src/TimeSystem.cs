/// <summary>
/// 服务器时间：RealTime 是取到服务器时间时的北京时间(秒)，IntoGameTime 是当时的 Time.time。
/// Kept in memory only; RealTime stays 0 until the server answers.
/// </summary>
public class TimeSystem
{
    public double RealTime;
    public float IntoGameTime;
}
