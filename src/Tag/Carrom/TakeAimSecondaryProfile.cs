/*
 * Adds a TakeAim overload that also stores a second AI shot in shotSec for subclasses.
 */
using System;
using UnityEngine;

namespace Tag.Carrom{
    public class TakeAimSecondaryProfile : TakeAimProfile {
        protected AIShot shotSec;

        public virtual void TakeAim(BasePlayer player, AIShot shot, AIShot shotSec, System.Action onComplete) {
            base.TakeAim(player, shot, onComplete);
            this.shotSec = shotSec;
        }
    }
}
