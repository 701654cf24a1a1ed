/*
 * Content disposition kinds. They are declared in name order, and their explicit codes cover 0 to
 * 16 once each, with Inline as the default 0.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum Disposition
    {
        Aib = 11,

        Alert = 4,

        Attachment = 1,

        ByReference = 15,

        EarlySession = 12,

        FormData = 2,

        Icon = 5,

        InfoPackage = 16,

        Inline = 0,

        Notification = 14,

        RecipientList = 13,

        RecipientListHistory = 7,

        Render = 6,

        Session = 8,

        Signal = 3,

        SignedReceiptMicalg = 10,

        SignedReceiptProtocol = 9
    }
}
