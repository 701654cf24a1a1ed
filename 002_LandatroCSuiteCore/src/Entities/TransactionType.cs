namespace Landatro.CSuite.Core.Entities
{
   /// <summary>
   /// File actions with explicit values from None = 0 to Forward = 8.
   /// </summary>
   public enum TransactionType
    {
        None = 0,
        Open = 1,
        Close = 2,
        Read = 3,
        Write = 4,
        Edit = 5,
        Remove = 6,
        Share = 7,
        Forward = 8
    }
}
