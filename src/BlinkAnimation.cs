/*
 * Blinks a set of UI images in turn: every gapTime seconds Update starts a ColorBlink on the next
 * image, and once the last has started it pauses holdTime seconds before starting again from the
 * first. Each image is given the first image's color, with alpha taken from blinkCurve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BlinkAnimation : MonoBehaviour
{
    public Image[] blinkObject;
    public float animationTime;
    public AnimationCurve blinkCurve;
    public float holdTime = 0.4f;
    public float gapTime = 0.4f;

    private float tempTimerCounter = 0f;
    private int tempIndexCounter = 0;

    private bool isIncrease = false;
    private Color imageColor;

    private void OnEnable()
    {

        isIncrease = true;

        imageColor = blinkObject[0].color;

        tempIndexCounter = 0;


    }

    // Update is called once per frame
    void Update()
    {
        tempTimerCounter += Time.unscaledDeltaTime;

        // This check runs before the start step, so the frame after the last blink starts resets
        // the index and hands control to WaitAndChange. The timer keeps running during the hold,
        // so the first blink usually starts on the frame the hold ends.
        if (tempIndexCounter == blinkObject.Length)
        {
            isIncrease = false;
            tempIndexCounter = 0;

            StartCoroutine(WaitAndChange());
        }


        if (tempTimerCounter > gapTime && isIncrease)
        {
            tempTimerCounter = 0;

            StartCoroutine(ColorBlink(animationTime, blinkObject[tempIndexCounter % blinkObject.Length]));

            tempIndexCounter++;
        }


    }

    IEnumerator WaitAndChange()
    {
        yield return new WaitForSecondsRealtime(holdTime);

        isIncrease = true;
    }

    IEnumerator ColorBlink(float time, Image imageObj)
    {
        float i = 0;
        float rate = 1 / time;

        while (i < 1)
        {

            i += Time.unscaledDeltaTime * rate;

            imageColor.a = blinkCurve.Evaluate(i);

            imageObj.color = imageColor;

            yield return null;
        }
    }
}
