using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

/// <summary>
/// A component with no behaviour; every method is empty.
/// </summary>
public class ShowAcceptState : MonoBehaviour
{
    public ShowAcceptState ()
	{
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
