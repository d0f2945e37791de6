/*
 * Runs the AI player's aiming step. Activate shows the trajectory, making it invisible and
 * activating the slingshot in slingshot mode, then starts the aim bot with CallAIProfileToMakeShot
 * as its callback. That callback takes the bot's first shot, computes its normalized power and
 * side-relative angle, sets the angle on a second shot if there is one, and hands control to the
 * AI behaviour. When the behaviour finishes, the shot fires after a random delay in trajectory
 * mode. In slingshot mode it fires once a simulated pull has risen to shotPower.
 */
using System.Collections;
using UnityEngine;

namespace Tag.Carrom
{
    public class AIStrikerAimAction : StrikerAimAction
    {
        public TakeAimProfile takeAimAI;
        public TakeAimSecondaryProfile[] takeAimSecondaryProfiles;

        [Header("Profile Selector")]
        public AIAimProfileSelector aiAimProfileSelector;

        public AIShot aiShot;
        /// <summary>
        /// Normalized 0..1 fraction of the striker's real force, as produced by CalculatePower.
        /// </summary>
        public float shotPower;
        /// <summary>
        /// Simulated slingshot pull; reset to 0 on Activate and advanced toward shotPower on each
        /// SimiulateSlingShot tick.
        /// </summary>
        private float slingshotPower;

        private AIShot aiShotSecondary;
        private bool canShoot;

        /// <summary>
        /// Replaces the base per-frame logic so that only trajectory drawing runs each frame.
        /// </summary>
        public override void Update()
        {
            DrawTrajectory();
        }

        public override void Activate()
        {
            // Repeated Activate calls do nothing until Deactivate clears isActive.
            if (!isActive)
            {
                isActive = true;
                enabled = true;
                canShoot = true;
                slingshotPower = 0;

                if (actionHandler.player.striker.playerAim == PlayerAim.TRAJECTORY)
                    actionHandler.player.striker.trajectory.Show(true);
                else
                {
                    actionHandler.player.striker.trajectory.Show(true);
                    actionHandler.player.striker.trajectory.MakeItInvisible();
                    actionHandler.player.striker.slingShot.Activate(null, true, null);
                }

                (actionHandler.player as AIPlayer).aimBot.StartCalculation(CallAIProfileToMakeShot);
            }
        }

        public override void Deactivate()
        {
            if (isActive)
            {
                isActive = false;
                // Disabling the component also stops Unity from calling Update, which halts
                // trajectory drawing.
                enabled = false;

                actionHandler.player.striker.trajectory.Hide();
            }
        }

        /// <summary>
        /// Recomputes power and angle for whatever aiShot currently holds; SetAiShotAngleOnly
        /// leaves shotPower as it is.
        /// </summary>
        public void SetAIShot()
        {
            shotPower = CalculatePower();
            SetTargetAngle(aiShot);
        }

        public void SetAiShotAngleOnly()
        {
            SetTargetAngle(aiShot);
        }

        private void CallAIProfileToMakeShot()
        {
            AIPlayer aiPlayer = actionHandler.player as AIPlayer;

            // The bot must have produced at least one shot; index 0 is taken as the shot to play.
            aiShot = aiPlayer.aimBot.aiShots[0];
            // CalculatePower reads the aiShot field rather than a parameter, so the field has to
            // be assigned first.
            shotPower = CalculatePower();
            SetTargetAngle(aiShot);

            // The second shot is optional and is null when the bot returned only one.
            aiShotSecondary = aiPlayer.aimBot.aiShots.Count > 1 ? aiPlayer.aimBot.aiShots[1] : null;
            if (aiShotSecondary != null)
            {
                SetTargetAngle(aiShotSecondary);
            }

            // The callback reads the shotPower field when it runs, not when it is created, so any
            // later change to shotPower is what gets fired.
            aiPlayer.aiBehaviour.ExecuteBehaviour(aiPlayer, aiAimProfileSelector, this, () =>
            {
                StartFillPowerCoroutine(shotPower);
            });
        }

        private void DrawSlingShot()
        {
            actionHandler.player.striker.slingShot.RotateSlingShot(1 + shotPower * 3, shotPower, actionHandler.player.striker.trajectory.circleHolder.GetChild(0).position);
        }

        private void SetTargetAngle(AIShot aiShot)
        {
            // Converts the world-space strike direction into the player's side frame, so the angle
            // is relative to that side.
            var localDir = actionHandler.player.side.transform.InverseTransformDirection(aiShot.strikerDir);
            // Atan2(x, z) measures from local +z toward +x in degrees within -180..180; for
            // example, local direction (1, 0, 1) gives 45.
            aiShot.angle = Mathf.Atan2(localDir.x, localDir.z) * Mathf.Rad2Deg;
        }

        private float CalculatePower()
        {
            float power = 0;

            // Direct pockets use ten per unit of path length plus 50; a length of 8 gives 130
            // before clamping.
            if (aiShot.type == AIShotType.DIRECT_POCKET || aiShot.type == AIShotType.NEARLY_POSSIBLE_DIRECT_POCKET)
            {
                float distance = GetShotLengthForPowerCalculcation(aiShot);

                power = distance * 10;
                power += 50;
            }
            else if (aiShot.type == AIShotType.FOLLOW_POCKET)
            {
                // Follow shots use the hole-coin plus striker-coin distance at ten per unit, plus
                // a base of 100.
                float distance = Vector3.Distance(aiShot.hole.transform.position, aiShot.coin.transform.position) + Vector3.Distance(aiShot.strikerPos, aiShot.coin.transform.position);

                power = distance * 10;
                power += 100;
            }
            else if (aiShot.type == AIShotType.THIRD_POCKET)
            {
                // Third-pocket and rebound shots request a fixed 1600, which the clamp below caps
                // at the striker's real force.
                power += 1600;
            }
            else if (aiShot.type == AIShotType.REBOUNCE_POCKET || aiShot.type == AIShotType.NEARLY_POSSIBLE_REBOUNCE_POCKET)
            {
                power += 1600;
            }
            else if (aiShot.type == AIShotType.JUST_HIT_MY_COIN)
            {
                float distance = Vector3.Distance(aiShot.hole.transform.position, aiShot.coin.transform.position) + Vector3.Distance(aiShot.strikerPos, aiShot.coin.transform.position);
                // The int Random.Range(15, 20) gives a multiplier from 15 to 19.
                power = distance * Random.Range(15, 20);
            }
            else
            {
                // Any other shot type gets a random force between a quarter of the real force and
                // all of it.
                power = Random.Range(actionHandler.player.striker.strikerDetail.GetRealForce() * 0.25f, actionHandler.player.striker.strikerDetail.GetRealForce());
            }

            power = Mathf.Clamp(power, 0, actionHandler.player.striker.strikerDetail.GetRealForce());

            // Maps the clamped force to 0..1; with a real force of 2000, a force of 130 becomes
            // 0.065.
            return Mathf.InverseLerp(0, actionHandler.player.striker.strikerDetail.GetRealForce(), power);
        }

        private void StartFillPowerCoroutine(float power)
        {
            if (actionHandler.player.striker.playerAim == PlayerAim.TRAJECTORY)
                StartCoroutine(DoFillPower(power));
            else
            {
                // Repeats SimiulateSlingShot at an interval equal to this frame's deltaTime until
                // that method cancels itself.
                InvokeRepeating("SimiulateSlingShot", 0, Time.deltaTime);
            }
        }

        private void SimiulateSlingShot()
        {
            // Once the pull reaches shotPower, the shot fires and every pending Invoke on this
            // component is cancelled.
            if (slingshotPower >= shotPower)
            {
                OnShoot(shotPower);
                CancelInvoke();
            }
            else
            {
                // MoveTowards adds at most deltaTime per tick, so the pull rises at about one unit
                // of normalized power per second; 0.5 takes roughly half a second.
                slingshotPower = Mathf.MoveTowards(slingshotPower, shotPower, Time.deltaTime);
                // Stretch distance is 1 + 3 × power, the same formula as DrawSlingShot, so it goes
                // from 1 at zero power to 4 at full.
                actionHandler.player.striker.slingShot.RotateSlingShot(1 + slingshotPower * 3, slingshotPower, actionHandler.player.striker.trajectory.circleHolder.GetChild(0).position);

            }
        }

        private float GetShotLengthForPowerCalculcation(AIShot shot)
        {
            float distance = 0;
            // Needs at least one intermediate hit, since the first hit's distance to the hole is
            // the starting leg.
            float distanceBetweenHoleAndHitPt = Vector3.Distance(shot.hole.transform.position, shot.intermediateHits[0].point);
            // Dividing by the cosine lengthens that leg as the angle grows; at 60 degrees it
            // doubles.
            distance = distanceBetweenHoleAndHitPt / Mathf.Cos(GetShotAngleForPowerCalculcation(shot) * Mathf.Deg2Rad);

            // Adds each hit-to-next-hit leg, and then the leg from the last hit back to
            // strikerPos.
            for (int i = 0; i < shot.intermediateHits.Count - 1; i++)
            {
                distance += Vector3.Distance(shot.intermediateHits[i].point, shot.intermediateHits[i + 1].point);
            }

            distance += Vector3.Distance(shot.intermediateHits[shot.intermediateHits.Count - 1].point, shot.strikerPos);

            return distance;
        }

        private float GetShotAngleForPowerCalculcation(AIShot shot)
        {
            var coinToHole = shot.coin.transform.position - shot.hole.transform.position;
            coinToHole.y = 0;
            coinToHole.Normalize();
            return Vector3.Angle(shot.intermediateHits[0].outDir, coinToHole);
        }

        private IEnumerator DoFillPower(float power)
        {
            // The int Random.Range(1, 3) gives a wait of 1 or 2 seconds before shooting.
            yield return new WaitForSeconds(Random.Range(1, 3));

            OnShoot(power);
        }

        /// <summary>
        /// Both pointer handlers are empty, so touch input cannot move the AI's aim.
        /// </summary>
        protected override void InputManager_onPointerDown()
        {

        }

        protected override void InputManager_onPointerUp()
        {

        }
    }
}
