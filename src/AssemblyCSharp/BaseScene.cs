/*
 * Unity component implementing IBaseScene with empty virtual hooks for connection, login and
 * room-join outcomes; subclasses override the ones they need.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class BaseScene : MonoBehaviour, IBaseScene {

	/// <summary>
	/// Created empty with the object, so callers can add callbacks without a null check.
	/// </summary>
	public List<Action> PendingActions = new List<Action>();

    public BaseScene()
    {
    }

		public virtual void ServerConnected()
		{
		}

		public virtual void ServerDisconnected()
		{
		}

		public virtual void LoginSuccessfully()
		{
		}

		public virtual void RoomJoinSuccess()
		{
		}

		public virtual void RoomJoinFailure()
		{
		}
	}

}
