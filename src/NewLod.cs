/// <summary>
/// Holds three resource name strings; NewPJ equals PingJu_Animation's value.
/// </summary>
public class NewLod
{
    public const string NewPJ = "Hs_jiabei_ani";
    public const string NewMachts = "MatchTip_Window";
    public const string NewMachtsNo = "MatchTip2_Window";
}
