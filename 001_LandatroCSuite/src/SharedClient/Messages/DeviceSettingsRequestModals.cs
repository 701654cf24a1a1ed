/*
 * Declares only the kind of change applied to a device: add, update or remove.
 */
using Newtonsoft.Json;
using Landatro.CSuite.Core.Entities;
using Landatro.CSuite.Core.Events;

namespace Landatro.CSuite.SharedClient.Messages
{
    public enum DeviceActionType
    {
        Add,
        Update,
        Remove
    }
    }
