/*
 * Turn state that adds nothing and takes all behaviour from TurnBaseState.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class Player5TurnState : TurnBaseState
    {
        public Player5TurnState()
        {

        }

    }
}
