// Stand-in for Photon PUN Classic 1.x's PhotonHandler: a DontDestroyOnLoad object whose Update delivers the queued callbacks, WebRPC answers and server events on later frames of the virtual clock.
using System;
using System.Collections.Generic;
using Photon;
using UnityEngine;

public class PhotonHandler : MonoBehaviour
{
	public class Item
	{
		public string Name;
		public float Delay, Due, QueuedAt;
		public Action Change;                 // state change made just before the callback
		public Action<PunBehaviour> Callback; // PUN callback for every live PunBehaviour
		public bool IsEvent;
		public string Rpc;                    // an event that is another player's RPC: its method (Content: the arguments)
		public byte Code;
		public object Content;
	}

	static readonly List<Item> Pending = new List<Item>();
	static PhotonHandler instance;

	internal static void Enqueue(Item item)
	{
		item.QueuedAt = Time.time;
		item.Due = Time.time + item.Delay;
		Pending.Add(item);
		if (instance == null)
		{
			GameObject go = new GameObject("PhotonMono");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<PhotonHandler>();
		}
	}

	internal static bool WasDestroyed { get { return (object)instance != null && instance == null; } }

	internal static void Clear()
	{
		Pending.Clear();
		instance = null;
	}

	// Server events of a room the client has left are not delivered.
	internal static void DropEvents()
	{
		Pending.RemoveAll(item => item.IsEvent);
	}

	// A lost connection: nothing on its way arrives.
	internal static void DropAll()
	{
		Pending.Clear();
	}

	void Update()
	{
		foreach (Item item in Pending.ToArray())
		{
			if (!Pending.Contains(item) || item.Due > Time.time || item.QueuedAt >= Time.time) continue;
			if (item.IsEvent && PhotonNetwork.OnEventCall == null) continue;
			Pending.Remove(item);
			if (item.Change != null) item.Change();
			if (item.Rpc != null) PhotonView.Receive(item.Rpc, (object[])item.Content);
			else if (item.IsEvent)
			{
				PhotonNetwork.Log("event " + item.Code + " " + ServerStandIn.GameServer.CodeName(item.Code) + " -> client: " + item.Content);
				PhotonNetwork.OnEventCall(item.Code, item.Content, 0);
			}
			if (item.Callback != null)
			{
				PhotonNetwork.Log(item.Name);
				foreach (GameObject go in EngineHost.Objects)
					if (go.activeInHierarchy)
						foreach (PunBehaviour behaviour in go.GetComponents<PunBehaviour>())
							item.Callback(behaviour);
			}
		}
	}
}
