/*
 * Shows event messages with the inherited text behaviour, which copies text and type.
 */
namespace Landatro.CSuite.SharedClient.ViewModels
{
    using Landatro.CSuite.SharedClient.Models;

    public class EventMessageViewModel : TextMessageViewModel
    {
        public EventMessageViewModel(Message message)
            : base(message)
        {
        }
    }
}
