/*
 * A data-free marker; the static Instance lets senders share one object.
 */
namespace Landatro.CSuite.SharedClient.Messages
{
    public class CreateConnectionActor
    {
        public static CreateConnectionActor Instance = new CreateConnectionActor();
    }
}
