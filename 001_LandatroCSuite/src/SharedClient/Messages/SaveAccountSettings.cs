/*
 * Carries an AccountSettings object to save, together with an event id; both are set once through
 * the constructor.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class SaveAccountSettings
    { 
        public Core.Entities.AccountSettings AccountSettingsData { get; private set; }
        public string EventId { get; private set; }

        public SaveAccountSettings(Core.Entities.AccountSettings acntSettings, string eventId)
        {
            AccountSettingsData = acntSettings;
            EventId = eventId;
        }
    }
}
