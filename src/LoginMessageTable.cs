/// <summary>
/// The login messages, tried in order.
/// </summary>
public class LoginMessageTable : MasterTable<LOGIN_MESSAGE_DATA>
{
}
