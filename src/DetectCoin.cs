/*
 * When a collider tagged "Coin" enters this trigger, it hides that coin, marks the coin as
 * pocketed on FinalTutorialManager's shared instance, shows the final tutorial step and stops the
 * pocket guide effect.
 */
using UnityEngine;
using Tag.Carrom;


    public class DetectCoin : MonoBehaviour

    {
        private void OnTriggerEnter(Collider other)
        {
            if(other.tag == "Coin")
            {
                other.gameObject.SetActive(false);
            FinalTutorialManager._instance.isCoinPocket = true;
            FinalTutorialManager._instance.ShowTutorialFinalStep();
            FinalTutorialManager._instance.effectPocketGuide.Stop();
        }
        }
    }
