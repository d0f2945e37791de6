/*
 * A data-only asset made from the Create menu. It holds toggles for moving, rotating, scaling,
 * playing on enable and looping, Vector2 pairs with x as the low and y as the high value, and a
 * curve for position, rotation and scale. Nothing in this class reads these values.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Shake Object Profile", menuName = "Shake Object Profile", order = 1)]
public class ShakeProfile : ScriptableObject
{
    public bool move = true;
    public bool rotate;
    public bool scale;
    public bool animateOnEnable;
    public float loopWaitTime = 1;
    public bool useLoop;
    public Vector2 minMaxPosition = new Vector2(1, 2);
    public Vector2 minMaxRotation = new Vector2(0, 25);
    public Vector2 minMaxScale = new Vector2(1, 1.1f);
    public Vector2 loopCount = new Vector2(5, 8);
    public Vector2 speed = new Vector2(0.2f, 0.5f);
    public AnimationCurve positionCurve;
    public AnimationCurve rotationCurve;
    public AnimationCurve scaleCurve;
}
