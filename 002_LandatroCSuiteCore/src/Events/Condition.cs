/*
 * Session end conditions, numbered 0 to 17.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum Condition
    {
        AlternativeSession = 1,

        Busy,

        Cancel,

        ConnectivityError,

        Decline,

        Expired,

        FailedApplication,

        FailedTransport,

        GeneralError,

        Gone,

        IncompatibleParameters,

        MediaError,

        SecurityError,

        Success,

        Timeout,

        /// <summary>
        /// UnknownCondition is pinned to 0 and is the default. The others run from
        /// AlternativeSession at 1 to Timeout at 15, then 16 and 17.
        /// </summary>
        UnknownCondition = 0,

        UnsupportedApplications = 16,

        UnsupportedTransports
    }
}
