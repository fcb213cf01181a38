/*
 * Per-user record holding actor detail, actor number, position, a decimal score, a string Hammer,
 * the cards, the final cards and an integer HukumCard.
 */
using System.Collections.Generic;

namespace model
{
    public class UserData
    {
        public UserData()
        {
        }
        public ActorDetail ActorDetail { get; set; }
        public int ActorNr { get; set; }
        public int Position { get; set; }
        public decimal Score { get; set; }
        public string Hammer { get; set; }
        /// <summary>
        /// Unlike GameCards.Cards, this is a List rather than an array.
        /// </summary>
        public List<AssemblyCSharp.Card> Cards { get; set; }
        public AssemblyCSharp.Card[] FinalCards { get; set; }
        public int HukumCard { get; set; }
    }
}
