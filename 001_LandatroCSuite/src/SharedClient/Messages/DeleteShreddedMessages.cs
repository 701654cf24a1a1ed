/*
 * Carries one DateTimeOffset, taken from the constructor's shredTime argument and exposed as
 * ShreddateTime.
 */
using System;

namespace Landatro.CSuite.SharedClient.Messages
{
    public class DeleteShreddedMessages
    {
        public DateTimeOffset ShreddateTime { get; private set; }

        public DeleteShreddedMessages(DateTimeOffset shredTime)
        {
            ShreddateTime = shredTime;
        }
    }

}
