using UnityEngine;

/// <summary>
/// On the winner's sparkle image. The "sparkle" clip calls AnimEnd when it ends.
/// </summary>
public class StarImageScript : MonoBehaviour
{
	public delegate void AnimEndDelegate();

	private AnimEndDelegate AnimEndAction;

	public void SetAnimEndDelegate(AnimEndDelegate Action)
	{
		AnimEndAction = Action;
	}

	public void AnimEnd()
	{
		if (AnimEndAction != null)
		{
			AnimEndAction();
		}
	}
}
