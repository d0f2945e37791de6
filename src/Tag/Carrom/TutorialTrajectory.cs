/*
 * Lets the player aim the tutorial striker by dragging, and draws its predicted shot every frame.
 * Update turns a press inside the middle band of the screen into rotation of the striker's
 * trajectory, unless isTrajectorySnap is set. It then always calls DrawTrajectory, which
 * sphere-casts along the aim and draws the approach line, the contact circle and the deflected
 * path. AnimateTrajectoryGuide instead drives the aim angle along curveTrajectoryGuide, repeating
 * until it is stopped.
 */
using UnityEngine;
using System.Collections;

namespace Tag.Carrom
{
    public class TutorialTrajectory : MonoBehaviour
    {
        public Striker _striker;

        public bool isTrajectorySnap;

        private bool canSwipTrajectory;

        [Header("Trajectory Reference")]
        private float currentAngle;
        private float lastAngle;
        public float trajectoryRotateSpeed = 1f;
        public AnimationCurve curveTrajectoryGuide;

        private float[] trajectorySpeeds = { 0.4f, 0.7f, 1f };

        private Coroutine coroutineTrajectoryGuide;

        // Update is called once per frame
        void Update()
        {
            if (!isTrajectorySnap)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    // A press outside 20%–80% of screen height clears canSwipTrajectory, so that
                    // drag is ignored until the next press.
                    if (Utility.IsScreenPosYInRange(Input.mousePosition.y, .2f, .8f))
                    {
                        Vector3 relativePos = CameraManager.Instance.camera.ScreenToWorldPoint(Input.mousePosition) - _striker.transform.position;
                        // Records the press angle so the first drag frame rotates only by the
                        // movement since the press.
                        lastAngle = Mathf.Atan2(relativePos.z, relativePos.x) * Mathf.Rad2Deg;
                        canSwipTrajectory = true;
                    }
                    else
                    {
                        canSwipTrajectory = false;
                    }
                }
                if (Input.GetMouseButton(0) && canSwipTrajectory)
                {
                    SetTrajectoryAngleBased();
                }
            }

            // Runs even when isTrajectorySnap is set, so a guided or fixed aim is still drawn.
            DrawTrajectory();
        }

        public void StartTrajectoryGuide(float startAngle, float targetAngle)
        {
            // A second call replaces the stored handle, so only the latest guide can be stopped
            // through StopCoroutineTrajectoryGuide.
            coroutineTrajectoryGuide = StartCoroutine(AnimateTrajectoryGuide(1f, startAngle, targetAngle));
        }

        public void StopCoroutineTrajectoryGuide()
        {
            StopCoroutine(coroutineTrajectoryGuide);
        }

        public void SetTrajectoryAngleBased()
        {
            Vector3 relativePos = CameraManager.Instance.camera.ScreenToWorldPoint(Input.mousePosition) - _striker.transform.position;
            currentAngle = Mathf.Atan2(relativePos.z, relativePos.x) * Mathf.Rad2Deg;
            // DeltaAngle returns lastAngle minus currentAngle wrapped into -180..180, so crossing
            // the ±180 seam gives a small step rather than a jump.
            float deltaAngle = Mathf.DeltaAngle(currentAngle, lastAngle);
            lastAngle = currentAngle;

            relativePos.y = 0f;
            float mag = relativePos.magnitude;
            // Lerp clamps its input, so this factor grows from 0.9 at the striker to 1.8 at 36
            // units away. At 18 units it is 27 / 20 = 1.35.
            float speed = Mathf.Lerp(18f, 36f, mag / 36) / 20;
            _striker.trajectory.RotateTrajectory(deltaAngle * speed * trajectorySpeeds[(int)TrajectorySpeed.SLOW]);
        }

        public void DrawTrajectory()
        {
            const float boxRadius = 0.99279004f;
            const float coinRadius = 0.695875f;

            Vector3 dir = _striker.trajectory.transform.forward;
            Vector3 originPos = _striker.transform.position;
            Vector3 interPos = Vector3.zero;
            Vector3 displayLineStartPos = Vector3.zero;
            Vector3 displayLineEndPos = Vector3.zero;

            RaycastHit hit;
            // Casts a striker-sized sphere up to 40 units. If nothing is hit, interPos and both
            // line-1 points stay at Vector3.zero.
            if (Physics.SphereCast(originPos, boxRadius, dir, out hit, 40, (int)OnBoardingTutorialManager.instance.maskTrajectory))
            {
                LayerMask targetedLayer = Utility.LayerNumbersToMask(new int[] { hit.collider.gameObject.layer });

                if (targetedLayer.value == OnBoardingTutorialManager.instance.maskCoin.value)
                {
                    Vector3 dirToCoin = hit.collider.gameObject.transform.position - hit.point;
                    dirToCoin.y = 0;
                    dirToCoin.Normalize();

                    // Steps back from the contact point by the striker radius to where the
                    // striker's center sits at impact.
                    interPos = (hit.point - (dirToCoin * boxRadius));

                    displayLineStartPos = hit.collider.gameObject.transform.position + dirToCoin * coinRadius;
                    // The coin's path starts at its edge and runs from the contact toward and past
                    // the coin's center, GetRealAim units long.
                    displayLineEndPos = displayLineStartPos + dirToCoin * _striker.strikerDetail.GetRealAim();
                }
                if (targetedLayer.value == OnBoardingTutorialManager.instance.maskBorder.value)
                {
                    // For a border hit, the striker's own path is shown bouncing by reflecting the
                    // aim about the surface normal.
                    var reflect = Vector3.Reflect(dir, hit.normal);

                    // Back off little bit
                    interPos = hit.point + hit.normal * boxRadius;

                    reflect.Normalize();

                    displayLineStartPos = interPos + reflect * boxRadius;
                    displayLineEndPos = displayLineStartPos + reflect * _striker.strikerDetail.GetRealAim();
                }
            }

            Vector3 tubeStartPos = originPos + dir * boxRadius;
            Vector3 tubeDistancePos = interPos - dir * boxRadius;

            // When the striker is so close that the line's end lies behind its start, the approach
            // line collapses to zero length.
            if (Vector3.Dot(tubeDistancePos - tubeStartPos, dir) < 0)
            {
                tubeStartPos = tubeDistancePos = Vector3.zero;
            }

            // init tube ponit
            _striker.trajectory.DrawLine0(tubeStartPos, tubeDistancePos);
            // init circle point
            _striker.trajectory.SetCircle(interPos);
            // Display new trajectory after hit
            _striker.trajectory.DrawLine1(displayLineStartPos, displayLineEndPos);

            _striker.transformVisual.rotation = _striker.trajectory.transform.rotation;
        }

        private IEnumerator AnimateTrajectoryGuide(float time, float startAngle, float targetAngle)
        {
            float i = 0.0f;
            float rate = 1.0f / time;

            var trajectory = _striker.trajectory;

            while (true)
            {
                i += Time.deltaTime * rate;

                // The modulo keeps the curve input in 0..1, so the sweep restarts from the curve's
                // start every time / trajectoryRotateSpeed seconds. For example, it restarts once
                // per second when trajectoryRotateSpeed is 1.
                float angle = Mathf.Lerp(startAngle, targetAngle, curveTrajectoryGuide.Evaluate((i * trajectoryRotateSpeed) % 1));

                trajectory.LookTrajectory(angle);

                yield return null;
            }
        }
    }
}
