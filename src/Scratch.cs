/*
 * Lets the player scratch an image by painting over a private copy of its texture. The copy is
 * rebuilt on first start and on each re-enable, so scratching begins fresh every time. A drag
 * start measures how the root rect compares with the screen, and each drag event maps the pointer
 * into texture pixels with those ratios and paints a square there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Scratch : MonoBehaviour, IBeginDragHandler,IDragHandler
{
	public Image scratchImage;
	Texture2D scratchTexture, oldTexture;
    RectTransform rParent;
    float singlePointX;
    float singlePointY;

    // Use this for initialization
    void Start ()
	{
		oldTexture = scratchImage.sprite.texture;

		makeScartchImage ();
	}
	void OnEnable ()
	{
		// On the first enable this runs before Start has set oldTexture, so makeScartchImage
		// returns early and Start builds the copy instead.
		makeScartchImage ();
	}
	// Update is called once per frame
	void Update ()
	{
	}

	public void makeScartchImage ()
	{
		if (oldTexture == null) {
			return;
		}
		if (scratchTexture != null) {
			Destroy (scratchImage.sprite);
			Destroy (scratchTexture);
		}

		scratchTexture = new Texture2D (oldTexture.width, oldTexture.height, oldTexture.format, false);

		// GetPixels needs a readable source texture; painting only ever touches the copy, never
		// the sprite's own texture.
		Color[] colorReadSave = oldTexture.GetPixels (0, 0, oldTexture.width, oldTexture.height);

		scratchTexture.SetPixels (colorReadSave);

		scratchTexture.Apply ();

		Sprite scratchSprite = Sprite.Create (scratchTexture, new Rect (0, 0, scratchTexture.width, scratchTexture.height), new Vector2 (0.5f, 0.5f), 40.0f);

		scratchImage.sprite = scratchSprite;
	}

	public void OnBeginDrag (PointerEventData eventData)
	{
        rParent = transform.root.GetComponent<RectTransform>();
        // Share of the screen not covered by the root rect, e.g. a screen 1080 wide and a rect 720
        // wide give (1080-720)/1080 ≈ 0.33.
        singlePointX = (Screen.width - rParent.rect.width) / Screen.width;
        singlePointY = (Screen.height - rParent.rect.height) / Screen.height;
        Debug.Log("Parent=" + rParent.rect.width + "/" + rParent.rect.height);
        Debug.Log("Screen=" + Screen.width + "/" + Screen.height);
        Debug.Log("singlePointX=" + singlePointX + "/" + singlePointY);
	}
    public void OnDrag(PointerEventData data)
    {
        Debug.Log(data.position.x+"/"+data.position.y);
        float realX, realY;
        // Shifts by half the rect and removes the uncovered share: with the numbers above, a drag
        // at x 540 gives 540 - 360 - 180 = 0.
        realX = data.position.x - rParent.rect.width/2f - (data.position.x * singlePointX);
        realY = data.position.y - rParent.rect.height / 2f - (data.position.y * singlePointY);
        Debug.Log(realX + "/" + realY);
        // The four mirrored writes per step cover offsets -39 to +39 on both axes, a 79 by 79
        // square around the point.
        for (int j = 0; j < 40; j++)
        {
            for (int z = 0; z < 40; z++)
            {
                scratchTexture.SetPixel((int)((realX)) + j, (int)((realY)) + z, new Color(255, 255, 255, 255));
                scratchTexture.SetPixel((int)((realX)) - j, (int)((realY)) - z, new Color(255, 255, 255, 255));
                scratchTexture.SetPixel((int)((realX)) + j, (int)((realY)) - z, new Color(255, 255, 255, 255));
                scratchTexture.SetPixel((int)((realX)) - j, (int)((realY)) + z, new Color(255, 255, 255, 255));
            }
        }
        // Apply uploads the painted pixels; without it the image would not change.
        scratchTexture.Apply();
    }

    public Vector3 GetMousePositionInWorld()
	{
		Vector3 mousePoint = Input.mousePosition;

		// Depth is the camera's height above the object, and y is then pinned to the object's
		// height, projecting the mouse onto that level.
		mousePoint.z = Camera.main.transform.position.y - transform.position.y;

		Vector3 mouseInWorld = Camera.main.ScreenToWorldPoint(mousePoint);

		mouseInWorld.y = transform.position.y;

		return mouseInWorld;

	}
}
