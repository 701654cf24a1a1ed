namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// A group change saved while offline: ArgsObject is the message of the kind named by
    /// GroupStorageRequestType.
    /// </summary>
    public class GroupStorageRequest
    {
        public GroupStorageRequestType GroupStorageRequestType { get; private set; }

        public object ArgsObject { get; private set; }

        public GroupStorageRequest(GroupStorageRequestType groupStorageRequestType, object argsObject)
        {
            GroupStorageRequestType = groupStorageRequestType;
            ArgsObject = argsObject;
        }
    }
}
