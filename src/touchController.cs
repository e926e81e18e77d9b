using UnityEngine;

/// <summary>
/// Sends the touch to the touchable object under it. A press begins the touch of the object whose
/// collider holds the point, and a focusing object then gets the moves, with whether the point is still
/// inside its collider, and the release. The objects clear FocusObject themselves.
/// </summary>
public class touchController : MonoBehaviour {

    public static ITouchable FocusObject;

    void Update()
    {
        if (Input.touchCount == 0)
        {
            return;
        }

        Touch touch = Input.GetTouch(0);
        Vector2 worldPoint = Camera.main.ScreenToWorldPoint(touch.position);

        if (touch.phase == TouchPhase.Began)
        {
            Collider2D touched = Physics2D.OverlapPoint(worldPoint);
            ITouchable touchable = touched == null ? null : touched.GetComponent<ITouchable>();

            if (touchable != null)
            {
                touchable.TouchBegan(touch.position);

                if (touchable.MustFocus)
                {
                    FocusObject = touchable;
                }
            }
        }
        else if (FocusObject != null)
        {
            if (touch.phase == TouchPhase.Ended)
            {
                FocusObject.TouchEnded(touch.position);
            }
            else
            {
                bool isInBounds = ((Component)FocusObject).GetComponent<Collider2D>().OverlapPoint(worldPoint);
                FocusObject.TouchMoved(touch.position, isInBounds);
            }
        }
    }
}
