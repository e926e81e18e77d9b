/*
 * One tile in the item picker menu. Start resizes the tile's sprite so its longer side is about
 * one world unit and adjusts the box collider by the inverse factor. Pressing and dragging out
 * shrink and grey the tile. Releasing creates a copy of itemToCreate under the "playGround" object
 * at world x and y 0 and gives it this tile's sprite. It then hides the menu two levels up and,
 * when globalScript.rotateObject is set, gives the copy a random rotation.
 */
using UnityEngine;

public class itemInMenuClass : MonoBehaviour, ITouchable
{
    public GameObject itemToCreate;

    SpriteRenderer thisRender;
    GameObject playGround;
    BoxCollider2D thisCollider;
    bool mustFocus;
    Vector3 baseScale;

    float scale;

    void Start()
    {
        mustFocus = true;
        scale = 0.8f;

        playGround = GameObject.Find("playGround");
        thisRender = GetComponent<SpriteRenderer>();
        thisCollider = GetComponent<BoxCollider2D>();

        // Every tile is resized, small ones included: bounds of 0.5 by 0.25 at unit scale give
        // scale 2, and the collider's local size is halved, so its world size stays the same.
        float curWidth = Mathf.Max(0.001f, thisRender.bounds.size.x);
        float curHeight = Mathf.Max(0.001f, thisRender.bounds.size.y);

        if (curWidth > curHeight)
        {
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

        GameObject item = (GameObject)Instantiate(itemToCreate);
        item.transform.parent = playGround.transform;
        // The copy is centred at world x and y 0 but keeps the z it was instantiated with.
        item.transform.position = new Vector3(0f, 0f, item.transform.position.z);
        // The placed item takes this tile's sprite, so it looks like the tile that was pressed.
        item.GetComponent<SpriteRenderer>().sprite = GetComponent<SpriteRenderer>().sprite;

        // Hides the grandparent, so the tile must sit exactly two levels below the menu root.
        transform.parent.parent.gameObject.SetActive(false);

        if (globalScript.rotateObject)
        {
            // With integer arguments Random.Range returns 0 to 359; the zero-duration tween
            // applies the angle at once.
            LeanTween.rotateZ(item, UnityEngine.Random.Range(0, 360), 0f);
        }

        return false;
    }

    #endregion
}
