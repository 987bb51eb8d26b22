/// <summary>
/// Where a won prize is delivered.
/// </summary>
public class TelAndAddress
{
    public string nickname;
    public string phone;
    public string address;
}
