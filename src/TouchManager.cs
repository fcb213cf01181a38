using UnityEngine;

public class TouchManager : MonoBehaviour
{
    public float lap_time;
    private float lastTapTime = 10000f;
    private int lastCardTapped = 1000;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// A double tap is two taps on the same card within lap_time seconds; the starting values make
    /// the first tap never count, and a double tap puts the card back to its starting value.
    /// </summary>
    public void onTapCard(int buttonId)
    {
        if( (Time.time - lastTapTime < lap_time) && (buttonId == lastCardTapped))
        {
            print("canflipCard");
            lastCardTapped = 1000;
            ControllerScratch.ins.onDoubleTap(buttonId);
        }
        else
        {
            lastTapTime = Time.time;
            lastCardTapped = buttonId;
        }       
    }
}
