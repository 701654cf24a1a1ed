namespace Landatro.CSuite.SharedClient
{
    /// <summary>
    /// The name a top-level actor is created under.
    /// </summary>
    public class ActorMetaData
    {
        public string Name { get; private set; }

        public ActorMetaData(string name)
        {
            Name = name;
        }
    }
}
