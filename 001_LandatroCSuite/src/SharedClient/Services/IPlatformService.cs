/*
 * Puts types into three namespaces: a network refresh service, shredding categories, device action
 * results and file storage backends. A type's namespace therefore does not follow this file's
 * path.
 */
using Landatro.CSuite.SharedClient.Models;
using Landatro.CSuite.SharedClient.Services.VOIP;


namespace Landatro.CSuite.SharedClient.Services
{
    public interface IPlatformService
    {
        void RefreshNetworkState();
    }
}

namespace Landatro.CSuite.SharedClient
{
    public enum ShredModeType
    {
        Message,
        Email,
        CallHistory,
        Files,
        Notes
    }
}

namespace Landatro.CSuite.SharedClient.Models
{
    public enum DeviceActionState
    {
        None,
        DeviceAdded,
        DeviceExist,
        LimitReached,
        DeviceRemoved,
        DeviceNotFound
    }

    public enum FileStorageType
    {
        Azure,
        Minio
    }
}
