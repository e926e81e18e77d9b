/*
 * An undo button that removes the child most recently added under playGround. Every frame it sits
 * at its Start position while playGround has children, and 10 units to the left of it otherwise.
 * Releasing restores the pressed look and destroys the last child.
 */
using UnityEngine;

public class undoButtonClass : MonoBehaviour, ITouchable {

    public GameObject playGround;

    Vector3 basePosition;
    Vector3 offScreenPosition;

    bool mustFocus;

    float scale;
    Vector3 baseScale;

    void Start()
    {
        mustFocus = true;
        scale = 0.8f;

        basePosition = transform.position;
        offScreenPosition = transform.position;
        // Only x changes; y and z stay those of the Start position.
        offScreenPosition.x -= 10;
    }

    /// <summary>
    /// Polled every frame instead of on events, so it follows children added or removed by any
    /// script.
    /// </summary>
    void Update()
    {
        if (playGround.transform.childCount > 0)
        {
            transform.position = basePosition;
        }
        else
        {
            transform.position = offScreenPosition;
        }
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

        // Unity appends newly parented children at the end, so the last index is the most recently
        // placed item.
        Transform lastChild = playGround.transform.GetChild(playGround.transform.childCount - 1);

        if (lastChild != null)
        {
            DestroyImmediate(lastChild.gameObject);
        }

        return false;
    }

    #endregion
}
