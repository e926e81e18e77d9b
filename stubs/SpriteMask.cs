// Stand-in for the sprite-masking plug-in. Masking is the renderer's work, so it is plain: the
// components only mark what is masked and updateFor has nothing to redraw.
using UnityEngine;

public class SpriteMaskingComponent : MonoBehaviour
{
}

public class SpriteMaskingPart : MonoBehaviour
{
}

public static class SpriteMask
{
    public static void updateFor(Transform root)
    {
    }
}
