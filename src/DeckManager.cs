/*
 * Holds a 52-card deck built once by the private constructor: types 0–3, each with numbers 2
 * through 14, every card named type_number, so type 3 number 14 is "3_14".
 */
using System.Collections;

public class DeckManager
{
    private static DeckManager ins;

    public ArrayList deck = new ArrayList();

    private DeckManager() {
        deckCreate();
    }

    // Use this for initialization
    private void deckCreate () {
        for (int i = 0; i < 4; i++)
        {
            for(int j = 2; j <= 14; j++)
            {
                HiLowCardProperty card = new HiLowCardProperty();
                card.cardNumber = j;
                card.cardType = i;
                card.resourceName = i.ToString()+"_"+j.ToString();

                deck.Add(card);
            }   
        }   
    }
}
