// Stand-in for the UnityMainThreadDispatcher script: Instance().Enqueue(IEnumerator) runs it as a coroutine on the next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
	static UnityMainThreadDispatcher instance;
	readonly Queue<Action> queue = new Queue<Action>();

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
		lock (queue)
		{
			queue.Enqueue(() => StartCoroutine(action));
		}
	}

	public void Update()
	{
		lock (queue)
		{
			while (queue.Count > 0)
			{
				queue.Dequeue().Invoke();
			}
		}
	}
}
