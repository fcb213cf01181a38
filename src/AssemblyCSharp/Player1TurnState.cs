/*
 * Turn state that adds nothing and takes all behaviour from TurnBaseState.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class Player1TurnState : TurnBaseState
    {
        public Player1TurnState()
        {

        }

    }
}
