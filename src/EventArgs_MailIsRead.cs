using ClientProto;

/// <summary>
/// 有新邮件
/// </summary>
public struct EventArgs_MailIsRead
{
    public SC_SUBS_QUERY_MAIL_ISREAD mMailIsRead;
}
