/*
 * Lets the player take bites once the foil has left its start position. On each press where the
 * foil's position differs from the one recorded in Start, it plays a sound and adds a "Bite"
 * sprite mask part under maskGroup at the touch point. Moving does nothing, and releasing only
 * clears focus.
 */
using UnityEngine;

public class eatableAreaClass : MonoBehaviour, ITouchable {

    public GameObject foilWrap;

    public GameObject maskGroup;
    public GameObject maskGroup2;

    public Sprite biteSprite;

    Vector3 foilPosition;

    bool mustFocus;


    void Start()
    {
        mustFocus = true;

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
        // Vector3 Equals compares exact components, so any foil movement, even partway through a
        // tween, allows biting.
        if (!Equals(foilPosition, foilWrap.transform.position))
        {
            GetComponent<AudioSource>().Play();

            Vector3 newPosition = Camera.main.ScreenToWorldPoint(touchPosition);
            GameObject bite = new GameObject("Bite");
            bite.transform.parent = maskGroup.transform;

            // The bite is always placed at z 1, whatever depth ScreenToWorldPoint returned.
            newPosition.z = 1f;
            bite.transform.position = newPosition;

            bite.AddComponent<SpriteMaskingPart>();
            SpriteRenderer spriteRenderer = bite.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = biteSprite;
            spriteRenderer.sortingOrder = 1;

            SpriteMask.updateFor(bite.transform);
        }

        return false;
    }

    public bool TouchMoved(Vector2 touchPosition, bool isInBounds)
    {
        return false;
    }

    public bool TouchEnded(Vector2 touchPosition)
    {
        touchController.FocusObject = null;

        return false;
    }

    #endregion
}
