namespace Landatro.CSuite.SharedClient.Services.VOIP
{
    /// <summary>
    /// Network statistics of one end of a call (OnNetStat); the handler reads none of them, and the
    /// engine reports none.
    /// </summary>
    public class IAXNetStats
    {
    }
}
