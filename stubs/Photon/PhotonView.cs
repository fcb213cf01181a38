// Stand-in for Photon PUN Classic 1.x's PhotonView: RPC calls the [PunRPC] methods of the view's object (All and the master client run them here at once; other players are not here, their RPCs come from the game-server stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using ServerStandIn;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
	// The view on the component's object (one is added where the scene has none).
	public static PhotonView Get(Component component)
	{
		PhotonView view = component.GetComponent<PhotonView>();
		return view != null ? view : component.gameObject.AddComponent<PhotonView>();
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		GameServer.Rpc(methodName, target, parameters);
		Run(GetComponents<MonoBehaviour>(), methodName, parameters);
	}

	// Another player's RPC reaches this client: the [PunRPC] methods of that name on the live objects run with its arguments.
	internal static void Receive(string methodName, object[] parameters)
	{
		PhotonNetwork.Log("RPC " + methodName + "(" + string.Join(", ", parameters) + ") -> client");
		Run(EngineHost.Objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToList(), methodName, parameters);
	}

	static void Run(IEnumerable<MonoBehaviour> scripts, string methodName, object[] parameters)
	{
		foreach (MonoBehaviour script in scripts)
		{
			foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (method.Name != methodName || !method.IsDefined(typeof(PunRPC), true) || method.GetParameters().Length != parameters.Length) continue;
				object[] arguments = method.GetParameters().Select((p, i) => Convert.ChangeType(parameters[i], p.ParameterType)).ToArray();
				try { method.Invoke(script, arguments); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
		}
	}
}
