/*
 * Base for the game states: Enter registers listeners, while Exit and destruction remove them;
 * subclasses override the two hooks and call the base versions.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public abstract class State : MonoBehaviour
    {
        protected State()
        {
        }

        public virtual void Enter()
        {
            AddListeners();
        }

        public virtual void Exit()
        {
            RemoveListeners();

        }

        protected virtual void OnDestroy()
        {
            RemoveListeners();
        }

        protected virtual void AddListeners()
        {
        }

        protected virtual void RemoveListeners()
        {
        }
    }
}
