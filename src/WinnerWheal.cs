/*
 * Spins its object about z each frame; Show and Hide toggle it.
 */
using UnityEngine;
using AssemblyCSharp;

public class WinnerWheal : MonoBehaviour
{

    // Update is called once per frame


    void Update()
    {
        // Lerp clamps t to one, so each frame turns one degree clockwise.
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 0, transform.rotation.eulerAngles.z - 1), 100);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


}
