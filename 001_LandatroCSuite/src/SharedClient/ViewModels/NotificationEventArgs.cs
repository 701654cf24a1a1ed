namespace Landatro.CSuite.SharedClient.ViewModels
{
    using System;

    /// <summary>
    /// Carries a title and body for a user-facing notification.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the Title property.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the Message property.
        /// </summary>
        public string Message { get; set; }
    }
}
