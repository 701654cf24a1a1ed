/*
 * Which side of a session created something: Initiator is 0, Responder is 1.
 */
namespace Landatro.CSuite.Core.Events
{
    public enum Creator {  
        Initiator, 
        Responder 
    }
}
