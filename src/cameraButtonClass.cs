/*
 * Saves a screenshot to the device gallery when the button is released, then reports the result in
 * a native message box. Pressing shrinks and greys the button, and sliding off or lifting the
 * finger undoes that. Only TouchEnded starts the save. The result comes back later through the
 * camera singleton's OnImageSaved event, which Start subscribes to and OnDestroy unsubscribes
 * from.
 */
using UnityEngine;
using SA.Common.Pattern;

public class cameraButtonClass : MonoBehaviour, ITouchable {

	#region Ext vars

	bool mustFocus;
    Vector3 baseScale;

    float scale;

	#endregion

	#region ITOUCHABLE

	/// <summary>
	/// Reports true once Start has run; the empty setter discards any assignment, so callers cannot
	/// switch focus off.
	/// </summary>
	public bool MustFocus {
		get { return this.mustFocus; }
		set { }
	}

	#endregion

	void Start()
    {

        mustFocus = true;
        scale = 0.8f;

        // The handler is subscribed once per Start and removed in OnDestroy, so only live buttons
        // stay subscribed to the singleton.
        UM_Camera.Instance.OnImageSaved += OnImageSaved;

    }

    void OnDestroy()
    {
        UM_Camera.Instance.OnImageSaved -= OnImageSaved;
    }

	#region Private Methods

	void OnImageSaved(UM_ImageSaveResult result) {
		if(result.IsSucceeded) {
			new MobileNativeMessage("Confirm", "The Image was Saved!");
		} else  {
			new MobileNativeMessage("Failed", "Image Save Failed");
		}			
    }

	#endregion



    #region ITOUCHABLE

    public bool TouchBegan(Vector2 touchPosition)
    {
        // Captured on each press so the move and end handlers can restore the exact scale; with
        // scale 0.8 a (1,1,1) button becomes (0.8,0.8,1), leaving z untouched.
        baseScale = transform.localScale;
        transform.localScale = new Vector3(baseScale.x * scale, baseScale.y * scale, baseScale.z);

        GetComponent<Renderer>().material.color = new Color(0.7f, 0.7f, 0.7f);
        GetComponent<AudioSource>().Play();

        return false;
    }

    public bool TouchMoved(Vector2 touchPosition, bool isInBounds)
    {
        if (!isInBounds)
        {
            // Leaving the bounds only undoes the pressed look; no screenshot is saved on this
            // path.
            transform.localScale = baseScale;

            GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
            touchController.FocusObject = null;
        }

        return false;
    }

    public bool TouchEnded(Vector2 touchPosition)
    {
        transform.localScale = baseScale;

        GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
        touchController.FocusObject = null;

        // No result is returned here; success or failure reaches OnImageSaved, which was
        // subscribed in Start.
        UM_Camera.Instance.SaveScreenshotToGallery();

        return false;
    }

    #endregion
}
