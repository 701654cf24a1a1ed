namespace Landatro.CSuite.SharedClient.Models
{
    /// <summary>
    /// The client a file record belongs to; QUIPU is 0, so an unset value reads as QUIPU.
    /// </summary>
    public enum Client
    {
        QUIPU
    }
}
