// Stand-in for the UnityMainThreadDispatcher script: Instance().Enqueue(IEnumerator) runs it as a coroutine on the next frame, Enqueue(Action) runs the action there.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
	static UnityMainThreadDispatcher instance;
	readonly Queue<IEnumerator> queue = new Queue<IEnumerator>();

	public static UnityMainThreadDispatcher Instance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("UnityMainThreadDispatcher");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<UnityMainThreadDispatcher>();
		}
		return instance;
	}

	public void Enqueue(IEnumerator action)
	{
		queue.Enqueue(action);
	}

	public void Enqueue(System.Action action)
	{
		queue.Enqueue(Run(action));
	}

	static IEnumerator Run(System.Action action)
	{
		action();
		yield return null;
	}

	void Update()
	{
		while (queue.Count > 0)
		{
			StartCoroutine(queue.Dequeue());
		}
	}
}
