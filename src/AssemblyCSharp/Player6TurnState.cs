/*
 * Turn state that adds nothing and takes all behaviour from TurnBaseState.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class Player6TurnState :  TurnBaseState
    {
        public Player6TurnState()
        {

        }
    }
}
