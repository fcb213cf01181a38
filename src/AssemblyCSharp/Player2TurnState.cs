/*
 * Turn state that adds nothing and takes all behaviour from TurnBaseState.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class Player2TurnState : TurnBaseState
    {
        public Player2TurnState()
        {

        }
    }
}
