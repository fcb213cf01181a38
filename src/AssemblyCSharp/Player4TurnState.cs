/*
 * Turn state that adds nothing and takes all behaviour from TurnBaseState.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class Player4TurnState : TurnBaseState
    {
        public Player4TurnState()
        {

        }

    }
}
