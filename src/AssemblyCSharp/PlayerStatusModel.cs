namespace AssemblyCSharp
{
    /// <summary>
    /// Wraps one boolean status flag, which is set through the constructor.
    /// </summary>
    public class PlayerStatusModel
    {
        public bool PlayerStatus;

        public PlayerStatusModel(bool PlayerStatus)
        {
            this.PlayerStatus = PlayerStatus;
        }
    }
}
