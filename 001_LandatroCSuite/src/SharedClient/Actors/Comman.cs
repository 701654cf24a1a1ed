namespace Landatro.CSuite.SharedClient.Actors
{
    /// <summary>
    /// Names shared by the actors' error logging.
    /// </summary>
    public static class Comman
    {
        /// <summary>
        /// Where an error happened.
        /// </summary>
        public enum ErrorAt
        {
            DatabaseError
        }
    }
}
