/*
 * Cycles the tray background through the bgs sprites. Each release advances currentBG by one and
 * wraps to 0 past the end, so with three sprites the indices go 1, 2, 0, 1. Start sets the index
 * to 0 without assigning a sprite, so the first release shows bgs[1]. Pressing and dragging out
 * give the usual shrink-and-grey feedback.
 */
using UnityEngine;

public class trayButtonClass : MonoBehaviour, ITouchable
{
    public SpriteRenderer bg;

    public Sprite[] bgs;

    int currentBG;

    bool mustFocus;

    float scale;
    Vector3 baseScale;

    void Start()
    {
        mustFocus = true;
        scale = 0.8f;

        currentBG = 0;
    }

    #region ITOUCHABLE

    public bool MustFocus
    {
        get { return mustFocus; }
        set { }
    }

    public bool TouchBegan(Vector2 touchPosition)
    {
        // Captured on each press so a drag-out or release restores the scale the button had before
        // it was shrunk.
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

        currentBG++;

        if (currentBG >= bgs.Length)
        {
            currentBG = 0;
        }

        bg.sprite = bgs[currentBG];

        return false;
    }

    #endregion
}
