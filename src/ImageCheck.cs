/*
 * Toggles a check image between off and on sprites and tints its grandparent's Image with the
 * Resources sprites "Yellow", "Green" or "Blue". When the grandparent is named ChaalButton, Update
 * adds 0.01 to count each frame while the pointer is held, so 0.2 is passed after about 20 frames.
 * A press arriving past that point toggles and sets Blue, while a toggle to on gives Green only
 * while count is below 0.2. Turning off or Reset restores Yellow.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageCheck : MonoBehaviour {

    public Sprite OffSprite;
    public Sprite OnSprite;
    public Image ButtonCheckImage;

    bool Checked;

    public bool ButtonChecked {
        get {
            return Checked;
        }
        set {
            Checked = value;
        }
    }
	// Use this for initialization
	void Start () {
        Reset();
	}

    public float count;
    public bool ispressed;
    public void CheckClicked()
    {
        if (Checked)
        {
            gameObject.GetComponent<Image>().sprite = OffSprite;
            transform.parent.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Yellow");
            Checked = false;
            count = 0;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = OnSprite;
            Checked = true;
            if (count < 0.2f)
            {
                transform.parent.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Green");
                count = 0;
            }
        }
    }

    public bool IsChecked()
    {
        return Checked;
    }

    public void Reset()
    {
            transform.parent.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Yellow");
            gameObject.GetComponent<Image>().sprite = OffSprite;
            Checked = false;
    }

    public void ResetShow()
    {
        // Clears the flag without touching sprites, so visuals can disagree with IsChecked until
        // the next toggle.
        Checked = false;
    }

    public void ToggleVisibility(bool Show)
    {
        gameObject.SetActive(Show);
    }

    public bool GetVisibility()
    {
        return gameObject.activeSelf;
    }

    public void OnPointerDown()
    {
        ispressed = true;
        if(count>0.2f)
        {
            CheckClicked();
            transform.parent.parent.gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Blue");
        }
        
    }

    public void OnPointerUp()
    {
        ispressed = false;
    }

    public void Update()
    {
        if(gameObject.transform.parent.parent.name=="ChaalButton")
        {
            if (ispressed)
            {
                count = count + 0.01f;
            }
        }
        
    }
}
