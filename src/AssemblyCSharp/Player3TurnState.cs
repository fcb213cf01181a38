/*
 * Turn state that adds nothing and takes all behaviour from TurnBaseState.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class Player3TurnState : TurnBaseState
    {
        public Player3TurnState()
        {

        }
    }
}
