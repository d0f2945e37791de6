/*
 * Serializable pairing of a behaviour profile mode with an integer that defaults to zero.
 */
using System;
using Tag.Carrom;

[Serializable]
public class AIDifficulty {
    public BehaviourProfileMode behaviourProfileMode;
    public int possibilityOfAIDifficulty = 0;
    public AIDifficulty() { }
}
