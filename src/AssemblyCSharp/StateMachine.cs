using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Base of TeenPattiController. The states are components on the same GameObject: ChangeState
	/// finds or adds T, exits the current state and enters T.
	/// </summary>
	public class StateMachine : MonoBehaviour
	{
		public State CurrentState { get; private set; }

		public void ChangeState<T>() where T : State
		{
			T state = GetComponent<T>();
			if (state == null)
			{
				state = gameObject.AddComponent<T>();
			}
			if (CurrentState != null)
			{
				CurrentState.Exit();
			}
			CurrentState = state;
			CurrentState.Enter();
		}
	}
}
