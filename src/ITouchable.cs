using UnityEngine;

/// <summary>
/// An object that touchController hands touches to. Each call gets the touch's screen position; an
/// object whose MustFocus is true receives the moves and the release of the touch that began on it.
/// </summary>
public interface ITouchable
{
    bool MustFocus { get; set; }

    bool TouchBegan(Vector2 touchPosition);

    bool TouchMoved(Vector2 touchPosition, bool isInBounds);

    bool TouchEnded(Vector2 touchPosition);
}
