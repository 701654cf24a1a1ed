namespace Microsoft.Azure.Devices.Client
{
    /// <summary>
    /// Connection status.
    /// </summary>
    public enum ConnectionStatus
    {
        /// <summary>
        /// Disconnected.
        /// </summary>
        Disconnected = 1,

        /// <summary>
        /// Connected.
        /// </summary>
        Connected = 2,

        /// <summary>
        /// Retry.
        /// </summary>
        Disconnected_Retrying = 4,

        /// <summary>
        /// Disable.
        /// </summary>
        Disabled = 8,
    }

    /// <summary>
    /// Reason that connection status changed.
    /// </summary>
    public enum ConnectionStatusChangeReason
    {
        /// <summary>
        /// Connection ok.
        /// </summary>
        Connection_Ok = 0,

        /// <summary>
        /// Expired SAS token.
        /// </summary>
        Expired_SAS_Token = 1,

        /// <summary>
        /// Device disabled.
        /// </summary>
        Device_Disabled = 2,

        /// <summary>
        /// Bad credentials.
        /// </summary>
        Bad_Credential = 3,

        /// <summary>
        /// Retry expired.
        /// </summary>
        Retry_Expired = 4,

        /// <summary>
        /// No netowrk.
        /// </summary>
        No_Network = 5,

        /// <summary>
        /// Communication error.
        /// </summary>
        Communication_Error = 6,

        /// <summary>
        /// Client closed.
        /// </summary>
        Client_Close = 7,
    }
}
