/*
 * Holds one bot turn's data: decimal points, a ChalStatus string and a seat position.
 */
namespace AssemblyCSharp
{
    public class BotTurnData
    {
        public decimal Points;
        public string ChalStatus;
        public int Position;
    }
}
