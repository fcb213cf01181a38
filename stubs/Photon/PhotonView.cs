// Stand-in for Photon PUN Classic 1.x's PhotonView: RPC calls the [PunRPC] methods of the view's object (All and the master client run them here at once; other players are not here).
using System;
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
		foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
		{
			foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (method.Name != methodName || !method.IsDefined(typeof(PunRPC), true) || method.GetParameters().Length != parameters.Length) continue;
				try { method.Invoke(script, parameters); }
				catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			}
		}
	}
}
