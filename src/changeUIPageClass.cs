/*
 * A reset button for the unwrap page. Releasing it swaps the active page and puts the foil wrap
 * back at the position recorded in Start. It also destroys every bite object, restores the first
 * instruction text, and stops and un-rotates the foil's tween. Pressing only greys the button and
 * plays its sound, and dragging out of bounds cancels that look.
 */
using UnityEngine;

public class changeUIPageClass : MonoBehaviour, ITouchable {

    public GameObject pageToDeactivate;
    public GameObject pageToActivate;

    public GameObject foilWrap;
    public GameObject bitesGroup;

    public instructionsTextClass instructionsText;

    Vector3 foilPosition;

    bool mustFocus;

	void Start()
    {
        mustFocus = true;

        // Recorded once in Start, so TouchEnded puts the foil back where it began in the scene,
        // wherever it was moved later.
        foilPosition = foilWrap.transform.position;
	}

    #region ITOUCHABLE

    public bool MustFocus
    {
        get { return mustFocus; }
        set { }
    }

    public bool TouchBegan(Vector2 touchPosition)
    {
        GetComponent<Renderer>().material.color = new Color(0.7f, 0.7f, 0.7f);
        GetComponent<AudioSource>().Play();

        return false;
    }

    public bool TouchMoved(Vector2 touchPosition, bool isInBounds)
    {
        if (!isInBounds)
        {
            GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
            touchController.FocusObject = null;
        }

        return false;
    }

    public bool TouchEnded(Vector2 touchPosition)
    {
        GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
        touchController.FocusObject = null;

        pageToDeactivate.SetActive(false);
        pageToActivate.SetActive(true);

        foilWrap.transform.position = foilPosition;

        // Walking from the last child down keeps the remaining indices valid while
        // DestroyImmediate removes children one by one.
        for (int i = bitesGroup.transform.childCount-1; i >= 0; --i)
        {
            DestroyImmediate(bitesGroup.transform.GetChild(i).gameObject);
        }

        instructionsText.changeText("Tap the button to\nunwrap the Chocolate!");

        // Pausing first halts any running foil tween; the zero-duration rotateZ that follows snaps
        // the rotation straight back to 0 degrees.
        LeanTween.pause(foilWrap);

        LeanTween.rotateZ(foilWrap, 0f, 0f);

        return false;
    }

    #endregion
}
