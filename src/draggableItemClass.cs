/*
 * An item placed on the play area that the player can drag around. Start adds a masking component
 * and updates the mask. It then shrinks any sprite larger than 2 units so its longer side becomes
 * about one world unit. Pressing greys the item, snaps it under the finger and raises its sorting
 * order by one. Dragging follows the finger, and releasing restores the colour and lowers the
 * order again.
 */
using UnityEngine;

public class draggableItemClass : MonoBehaviour, ITouchable
{
    SpriteRenderer thisRender;
    BoxCollider2D thisCollider;

    bool mustFocus;

    void Start()
    {
        mustFocus = true;

        gameObject.AddComponent<SpriteMaskingComponent>();
        SpriteMask.updateFor(gameObject.transform);

        thisRender = GetComponent<SpriteRenderer>();
        thisCollider = GetComponent<BoxCollider2D>();

        // Clamping to 0.001 keeps the divisions below from dividing by zero when a sprite has
        // empty bounds.
        float curWidth = Mathf.Max(0.001f, thisRender.bounds.size.x);
        float curHeight = Mathf.Max(0.001f, thisRender.bounds.size.y);
        // Only items wider or taller than 2 world units are rescaled; smaller ones keep their
        // current scale.
        if (curWidth > 2.0f || curHeight > 2.0f)
        {
            if (curWidth > curHeight)
            {
                // Example with unit scale and 4 by 2 bounds: the new scale is 0.25 and xChange is
                // 4, so the collider's local size grows fourfold and size times scale, its world
                // size, stays the same.
                Vector3 scale = new Vector3(1 / curWidth, 1 / curWidth, transform.localScale.z);

                float xChange = transform.localScale.x / scale.x;
                float yChange = transform.localScale.y / scale.y;

                thisCollider.size = new Vector2(thisCollider.size.x * xChange, thisCollider.size.y * yChange);

                transform.localScale = scale;
            }
            else
            {
                Vector3 scale = new Vector3(1 / curHeight, 1 / curHeight, transform.localScale.z);

                float xChange = transform.localScale.x / scale.x;
                float yChange = transform.localScale.y / scale.y;

                thisCollider.size = new Vector2(thisCollider.size.x * xChange, thisCollider.size.y * yChange);

                transform.localScale = scale;
            }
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
        GetComponent<Renderer>().material.color = new Color(0.7f, 0.7f, 0.7f);

        Vector3 newPosition = Camera.main.ScreenToWorldPoint(touchPosition);
        newPosition.z = transform.position.z;
        transform.position = newPosition;

        // Raised by one for the drag and lowered by one in TouchEnded, so these two calls must
        // stay paired.
        GetComponent<SpriteRenderer>().sortingOrder++;

        return false;
    }

    public bool TouchMoved(Vector2 touchPosition, bool isInBounds)
    {
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(touchPosition);
        newPosition.z = transform.position.z;
        transform.position = newPosition;

        return false;
    }

    public bool TouchEnded(Vector2 touchPosition)
    {
        GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
        touchController.FocusObject = null;

        GetComponent<SpriteRenderer>().sortingOrder--;

        return false;
    }

    #endregion
}
