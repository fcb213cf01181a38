/*
 * Property bag for one actor's cards. It has the actor number, position, the Cards and FinalCards
 * arrays, and an integer HukumCard.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	public class GameCards
	{
        
        public  GameCards()
        {
           
        }
		public int ActorNr{ get; set;}
		public int Possition{ get; set;}
		public Card[] Cards{ get; set;}
        public Card[] FinalCards { get; set; }
        public int HukumCard { get; set; }
    }
}
