/*
 * Wraps a single user id string, which is set once through the constructor.
 */
namespace AssemblyCSharp
{
    public class CardSeenModel
    {
        public string UserId;

        public CardSeenModel(string UserId)
        {
            this.UserId = UserId;
        }
    }
}
