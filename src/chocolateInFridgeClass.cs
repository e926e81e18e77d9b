/*
 * A chocolate the player drags into the fridge. Every touch callback converts the screen point to
 * world space, keeps the object's own z and moves it there. If it is released over the fridge's
 * collider, the fridge shows its closed sprite, this object is destroyed, the clock is activated
 * and the instructions change. If it is released anywhere else, it tweens back over half a second
 * to the position recorded in Start.
 */
using UnityEngine;

public class chocolateInFridgeClass : MonoBehaviour, ITouchable {

    public GameObject fridge;
    public Sprite fridgeClosed;

    public GameObject clock;

    public instructionsTextClass instructionsText;

    SpriteRenderer fridgeRenderer;
    Collider2D fridgeCollider;

    Vector3 basePosition;

    bool mustFocus;


    void Start()
    {
        mustFocus = true;

        fridgeRenderer = fridge.GetComponent<SpriteRenderer>();
        fridgeCollider = fridge.GetComponent<Collider2D>();

        basePosition = transform.position;
    }

    #region ITOUCHABLE

    public bool MustFocus
    {
        get { return mustFocus; }
        set { }
    }

    public bool TouchBegan(Vector2 touchPosition)
    {
        GetComponent<AudioSource>().Play();

        GetComponent<Renderer>().material.color = new Color(0.7f, 0.7f, 0.7f);

        Vector3 newPosition = Camera.main.ScreenToWorldPoint(touchPosition);
        // The converted point's z is replaced with the object's current z, so dragging changes
        // only x and y.
        newPosition.z = transform.position.z;
        transform.position = newPosition;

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
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(touchPosition);
        newPosition.z = transform.position.z;
        transform.position = newPosition;

        GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f);
        touchController.FocusObject = null;

        // Casting to Vector2 tests only the object's x and y against the fridge collider's bounds.
        if (fridgeCollider.bounds.Contains((Vector2)transform.position))
        {
            fridgeRenderer.sprite = fridgeClosed;
            // The method keeps running after DestroyImmediate, so the clock and instruction
            // updates below still happen through the held references.
            DestroyImmediate(gameObject);

            clock.SetActive(true);
            instructionsText.changeText("Wait until it's Ready!");
        }
        else
        {
            // A missed drop glides back to the Start position over 0.5 seconds instead of staying
            // where it was released.
            LeanTween.move(gameObject, (Vector2)basePosition, 0.5f);
        }

        return false;
    }

    #endregion
}
