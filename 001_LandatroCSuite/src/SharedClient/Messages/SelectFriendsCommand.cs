namespace Landatro.CSuite.SharedClient.Messages
{
    /// <summary>
    /// Carries only the selection mode for picking friends.
    /// </summary>
    public class SelectFriendsCommand
    {
        /// <summary>
        /// Selection mode can be single when user wants to select it for single chat, 
        /// or multi when user user selct friends for group chat.
        /// </summary>
        public Core.SelectionMode SelectionMode { get; private set; }

        public SelectFriendsCommand(Core.SelectionMode mode)
        {
            SelectionMode = mode;
        }
    }
}
