/// <summary>
/// The e-mail nested inside RegBingingMailMsg when an account binds its e-mail.
/// </summary>
public class BingingMailMsg
{
    public string email = string.Empty;//必选-邮箱字段
}
