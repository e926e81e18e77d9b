/*
 * The unwrap button. On release, if the foil is still exactly at the position recorded in Start,
 * it changes the instructions. It also tweens the foil to x = 20 while rotating it to 90 degrees
 * over half a second. The first such unwrap in this component's lifetime also requests a
 * full-screen ad. Pressing and dragging out give the usual shrink-and-grey feedback.
 */
using UnityEngine;

public class unwrapClass : MonoBehaviour, ITouchable {

    public instructionsTextClass instructionsText;

    public GameObject foilWrap;

    Vector3 foilPosition;

    /// <summary>
    /// Set once and never cleared here, so moving the foil back to its start does not bring the ad
    /// back for later unwraps.
    /// </summary>
    bool shownAd;
    bool mustFocus;

    float scale;
    Vector3 baseScale;

    void Start()
    {
        mustFocus = true;

        scale = 0.8f;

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

        // Exact position equality ignores taps during or after the tween, until something puts the
        // foil back at exactly its start position.
        if (Equals(foilPosition, foilWrap.transform.position))
        {
            instructionsText.changeText("Tap to Eat!");

            // moveX takes an absolute x of 20, not an offset, so the end point does not depend on
            // where the foil started.
            LeanTween.moveX(foilWrap, 20f, 0.5f);
            LeanTween.rotateZ(foilWrap, 90f, 0.5f);

            if (!shownAd)
            {
                shownAd = true;
                globalScript.showFullScreenAd();
            }
        }

        return false;
    }

    #endregion
}
