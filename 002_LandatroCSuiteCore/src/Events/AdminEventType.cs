/*
 * Admin-issued events, numbered 0 to 14 in declaration order.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum AdminEventType
    {
        ContactAdded,
        ContactRemoved,
        ContactEdited,
        ContactActive,
        ContactInActive,
        WIPE,
        FileTrack,
        AppUpdateAvailable,
        AccountSettings,
        RemoveDevice,

        GroupUserAdded,
        GroupUserRemoved,
        RemovedGroupFromTenant,

        AcceptContact,

        RejectContactRequest,

        /// <summary>
        /// These five are aliases: AddContact is 0, DeleteContact is 1, UpdateContact is 2,
        /// Ensurewipe is 5 and UpdateAccountInformation is 8.
        /// </summary>
        AddContact = ContactAdded,

        UpdateContact = ContactEdited,

        DeleteContact = ContactRemoved,

        Ensurewipe = WIPE,

        UpdateAccountInformation = AccountSettings
    }
}
