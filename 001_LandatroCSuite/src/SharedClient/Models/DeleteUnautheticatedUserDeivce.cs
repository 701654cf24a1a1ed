/*
 * A model that holds only one settable device id string.
 */
namespace Landatro.CSuite.SharedClient.Models
{
    public class DeleteUnautheticatedUserDeivce
    {
        public string DeviceId { get; set; }
    }
}
