/*
 * A category button for the decorate menu. Start chooses one of the global item lists by category
 * number: 1 for extras, 2 for toppings, 3 for stickers. Releasing publishes that list as
 * globalScript.currentCategory and activates objectMenu. Pressing and dragging out give the usual
 * shrink-and-grey feedback.
 */
using UnityEngine;

public class foodMakerButtonClass : MonoBehaviour, ITouchable
{
    public GameObject objectMenu;
    public int category;
    string[] objArray;


    bool mustFocus;

    float scale;
    Vector3 baseScale;

    void Start()
    {
        mustFocus = true;
        scale = 0.8f;

        // Any other category number leaves objArray null, and menuFillerClass hides its parent
        // when it reads a null category.
        if (category == 1)
        {
            objArray = globalScript.extraItems;
        }
        else if (category == 2)
        {
            objArray = globalScript.toppingItems;
        }
        else if (category == 3)
        {
            objArray = globalScript.stickerItems;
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

        // Assigned before SetActive, so any OnEnable in the activated menu that reads
        // currentCategory sees this list.
        globalScript.currentCategory = objArray;
        objectMenu.SetActive(true);

        return false;
    }

    #endregion
}
