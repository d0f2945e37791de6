/*
 * Builds a screen-transition overlay from a grid of RawImage tiles: each tile is filled with the
 * matching region of the current screen, and the rows of tiles then slide sideways.
 * StartLoadInAnimation resets the rows and captures the screen tile by tile. Two frames later it
 * shows the overlay and slides every row right. StartLoadOutAnimation fades the loading
 * CanvasGroup out. Row and column counts are cached in Awake, so it must run before any capture.
 * All timing uses unscaled time, so motion continues while Time.timeScale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomLoading : MonoBehaviour
{
    /// <summary>
    /// Each entry is one row of tiles; the child count of the first row is taken as the column
    /// count for every row.
    /// </summary>
    public RectTransform[] rawsObjects;
    /// <summary>
    /// Tiles in row-major order: row i, column j sits at index columns * i + j, and every capture
    /// uses the size of the first tile.
    /// </summary>
    public List<RawImage> alphaSprites;
    public GameObject mainContent;
    /// <summary>
    /// The world-space distance between leftPoint and rightPoint is how far a row moves in one
    /// slide.
    /// </summary>
    public GameObject leftPoint;
    public GameObject rightPoint;
    public CanvasGroup loadingImage;
    public AnimationCurve scaleCurve;
    public AnimationCurve motionCurve;
    public AnimationCurve colorCurve;
    public AnimationCurve rotationCurve;
    [Header("Angle Multiply")]
    [Space]
    public int xMultiipy;
    public int yMultiipy;
    public int zMultiipy;

    [Space]
    [Header("Object Scale")]
    public Vector3 startScale;
    public Vector3 targetScale;

    /// <summary>
    /// Holds each row's starting local position; with more than 12 rows Awake throws
    /// IndexOutOfRangeException.
    /// </summary>
    Vector3[] rawObjectsDefaultPosition = new Vector3[12];
    /// <summary>
    /// When true the loading image is shown and the overlay stays visible after the slide; when
    /// false the overlay is scaled back to zero once the slide ends.
    /// </summary>
    bool isLoadInAnimation;

    /// <summary>
    /// Chosen at each load-in, it picks the pattern PlayReverseRawAnimation uses.
    /// </summary>
    int animationStyle;
    int spritesRawsNumber;
    int spritesVerticleNumber;
    void Awake()
    {
        spritesRawsNumber = rawsObjects.Length;
        spritesVerticleNumber = rawsObjects[0].transform.childCount;

        int width = (int)alphaSprites[0].rectTransform.sizeDelta.x;
        int height = (int)alphaSprites[0].rectTransform.sizeDelta.y;

        for (int i = 0; i < rawsObjects.Length; i++)
        {
            rawObjectsDefaultPosition[i] = rawsObjects[i].localPosition;
        }
    }




    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            int width = (int)alphaSprites[0].rectTransform.sizeDelta.x;
            int height = (int)alphaSprites[0].rectTransform.sizeDelta.y;

            for (int i = 0; i < spritesRawsNumber; i++)
            {
                for (int j = 0; j < spritesVerticleNumber; j++)
                {
                    // Same capture as TakeScreenShots, but the rows slide without the two-frame
                    // wait or the loading image.
                    StartCoroutine(TakeScreenShot(width, height, width * j, height * (spritesRawsNumber - 1 - i), alphaSprites[spritesVerticleNumber * i + j]));
                }
            }

            StartCoroutine(PlayNormalRawAnimation());

            Debug.LogError("----");
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            StartCoroutine(PlayReverseRawAnimation());
        }



        if (Input.GetKeyDown(KeyCode.T))
        {
            ResetRawObjectsPosition();
        }


    }


    public void StartLoadInAnimation(bool canLoadInAnimate = false)
    {
        gameObject.SetActive(true);

        // Resetting scales mainContent to zero, so the overlay itself is absent from the captured
        // frame.
        ResetRawObjectsPosition();
        isLoadInAnimation = canLoadInAnimate;
        TakeScreenShots();
    }

    /// <summary>
    /// Only the loading image fades; tiles and rows keep their current state.
    /// </summary>
    public void StartLoadOutAnimation()
    {
        StartCoroutine(AnimateFadeInPanel(1.3f, loadingImage));
    }

    public void TakeScreenShots()
    {
        int width = (int)alphaSprites[0].rectTransform.sizeDelta.x;
        int height = (int)alphaSprites[0].rectTransform.sizeDelta.y;

        for (int i = 0; i < spritesRawsNumber; i++)
        {
            for (int j = 0; j < spritesVerticleNumber; j++)
            {
                // Screen pixel rows count from the bottom, so tile row i reads from y = height *
                // (rows - 1 - i); with 3 rows of height 200, row 0 reads y = 400 and row 2 reads y
                // = 0.
                StartCoroutine(TakeScreenShot(width, height, width * j, height * (spritesRawsNumber - 1 - i), alphaSprites[spritesVerticleNumber * i + j]));
            }
        }
        // Each capture waits one end of frame; waiting two here ensures every tile holds its
        // pixels before mainContent becomes visible.
        StartCoroutine(WaitAndActiveGameobject());

    }

    void ResetRawObjectsPosition()
    {
        for (int i = 0; i < rawsObjects.Length; i++)
        {
            rawsObjects[i].localPosition = rawObjectsDefaultPosition[i];
        }
        mainContent.transform.localScale = Vector3.zero;
    }

    IEnumerator WaitAndActiveGameobject()
    {
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        if (isLoadInAnimation)
        {
            loadingImage.gameObject.SetActive(true);
            loadingImage.alpha = 1;

            // Integer Random.Range excludes the upper bound, so the style is 0 or 1.
            animationStyle = Random.Range(0, 2);
        }
        else
        {
            loadingImage.gameObject.SetActive(false);
        }
        mainContent.transform.localScale = Vector3.one;
        // Waits for the whole staggered slide before deciding whether to hide the overlay again.
        yield return StartCoroutine(PlayNormalRawAnimation());

        if (!isLoadInAnimation)
        {
            mainContent.transform.localScale = Vector3.zero;
        }
    }

    IEnumerator TakeScreenShot(int width, int height, int startXpos, int startYpos, RawImage targetImage)
    {
        yield return new WaitForEndOfFrame();
        // ReadPixels copies from the rendered screen, which is only complete after
        // WaitForEndOfFrame.
        Texture2D ImageOverview = new Texture2D(width, height, TextureFormat.ARGB32, false);
        ImageOverview.ReadPixels(new Rect(startXpos, startYpos, width, height), 0, 0);
        ImageOverview.Apply();
        // The previous capture is released before the new one takes its place.
        Destroy(targetImage.texture);
        targetImage.texture = ImageOverview;
    }

    IEnumerator PlayNormalAnimation()
    {
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < spritesVerticleNumber; i++)
        {
            for (int j = 0; j < spritesRawsNumber; j++)
            {
                // Columns are revealed one at a time, 0.05 s apart, with every row of a column
                // started together.
                StartCoroutine(AnimateAlpha(1, alphaSprites[j * spritesVerticleNumber + i]));
            }
            yield return new WaitForSecondsRealtime(0.05f);
        }
        yield return null;
    }

    IEnumerator PlayReverseAnimation()
    {
        for (int i = 0; i < spritesVerticleNumber; i++)
        {
            for (int j = 0; j < spritesRawsNumber; j++)
            {
                StartCoroutine(AnimateAlpha(1f, alphaSprites[j * spritesVerticleNumber + i], true));
            }
            yield return new WaitForSecondsRealtime(0.05f);
        }
        yield return null;
    }

    IEnumerator PlayNormalRawAnimation()
    {
        yield return new WaitForEndOfFrame();

        for (int i = 0; i < spritesRawsNumber; i++)
        {
            StartCoroutine(AnimateRawSlide(0.15f, rawsObjects[i].gameObject, 1));
            yield return new WaitForSecondsRealtime(0.05f);

        }
        // The last row's 0.15 s slide ends 0.1 s after its 0.05 s wait.
        yield return new WaitForSecondsRealtime(0.1f);
    }

    IEnumerator PlayReverseRawAnimation()
    {
        yield return new WaitForEndOfFrame();
        for (int i = 0; i < spritesRawsNumber; i++)
        {
            // Style 0 starts every row in the same frame for 0.65 s, even rows moving right and
            // odd rows left; after the normal slide moved all rows right by D, even rows end at 2D
            // and odd rows back at their start.
            if (animationStyle == 0)
            {
                StartCoroutine(AnimateRawSlide(0.65f, rawsObjects[i].gameObject, i % 2 != 0 ? -1 : 1));
            }
            else
            {
                // Style 1 moves each row left by D over 0.15 s, 0.05 s apart, returning them to
                // where the normal slide began.
                StartCoroutine(AnimateRawSlide(0.15f, rawsObjects[i].gameObject, -1));
                yield return new WaitForSecondsRealtime(0.05f);
            }
        }
    }

    IEnumerator AnimateScale(float time, RawImage sprite, bool isReverse = false)
    {
        sprite.gameObject.SetActive(true);
        Color startColor = sprite.color;
        startColor.a = 0;
        sprite.color = startColor;

        Vector3 zeroScale = Vector3.zero;
        Vector3 oneScale = Vector3.one;

        float i = 0.0f;
        float rate = 1.0f / time;

        // i runs from 0 to 1 over time seconds; the loop ends on the first frame it passes 1, so
        // the last frame may evaluate curves slightly beyond their 0..1 range.
        while (i < 1.0f)
        {
            i += Time.unscaledDeltaTime * rate;
            if (isReverse)
            {
                startColor.a = Mathf.Lerp(0, 1, colorCurve.Evaluate(1f - i));
                sprite.color = startColor;


                // Reverse plays the fade and scale curves backwards while the rotation still runs
                // forward, one full turn about z.
                sprite.transform.localScale = Vector3.LerpUnclamped(zeroScale, oneScale, scaleCurve.Evaluate(1f - i));
                sprite.transform.eulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 360), rotationCurve.Evaluate(i));
            }
            else
            {
                startColor.a = Mathf.Lerp(0, 1, colorCurve.Evaluate(i));
                sprite.color = startColor;


                sprite.transform.localScale = Vector3.LerpUnclamped(zeroScale, oneScale, scaleCurve.Evaluate(i));

                sprite.transform.eulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(0, 0, 360), rotationCurve.Evaluate(i));
            }


            yield return null;
        }
    }
    IEnumerator AnimateAlpha(float time, RawImage sprite, bool isReverse = false)
    {
        sprite.gameObject.SetActive(true);
        Color startColor = sprite.color;
        startColor.a = 0;
        sprite.color = startColor;

        float i = 0.0f;
        float rate = 1.0f / time;

        while (i < 1.0f)
        {
            i += rate * Time.unscaledDeltaTime;
            // Without isReverse the curves are read from 1 down to 0; LerpUnclamped lets scale and
            // rotation overshoot when a curve leaves 0..1.
            if (!isReverse)
            {
                startColor.a = Mathf.Lerp(0, 1, colorCurve.Evaluate(1f - i));
                sprite.color = startColor;
                sprite.transform.localScale = Vector3.LerpUnclamped(startScale, targetScale, scaleCurve.Evaluate(1f - i));
                // Each multiplier is a count of whole turns about that axis, e.g. zMultiipy 2
                // gives 720 degrees.
                sprite.transform.eulerAngles = Vector3.LerpUnclamped(Vector3.zero, new Vector3(xMultiipy * 360, yMultiipy * 360, zMultiipy * 360), rotationCurve.Evaluate(1f - i));

            }
            else
            {
                startColor.a = Mathf.Lerp(0, 1, colorCurve.Evaluate(i));
                sprite.color = startColor;
                sprite.transform.localScale = Vector3.LerpUnclamped(startScale, targetScale, scaleCurve.Evaluate(i));
                sprite.transform.eulerAngles = Vector3.LerpUnclamped(Vector3.zero, new Vector3(xMultiipy * 360, yMultiipy * 360, zMultiipy * 360), rotationCurve.Evaluate(i));
            }
            yield return 0;
        }
    }

    IEnumerator AnimateRawSlide(float time, GameObject obj, int direction, bool isReverse = false)
    {

        float i = 0.0f;
        float rate = 1.0f / time;
        Vector3 startPos = obj.transform.position;
        // Moves along world x only, by direction times the distance, whatever the angle between
        // the two points.
        Vector3 targetPos = startPos + Vector3.right * direction * (Vector3.Distance(leftPoint.transform.position, rightPoint.transform.position));
        while (i < 1.0f)
        {
            i += Time.unscaledDeltaTime * rate;
            obj.transform.position = Vector3.Lerp(startPos, targetPos, i);
            yield return null;
        }
        // Lerp clamps i, so this only pins the exact end position after the last frame.
        obj.transform.position = targetPos;
    }

    IEnumerator AnimateSquare(float time, RawImage image)
    {
        float i = 0.0f;
        float rate = 1.0f / time;

        while (i < 1.0f)
        {
            i += Time.unscaledDeltaTime * rate;
            // Shrinks from targetScale to startScale over time seconds; Lerp clamps i, so it never
            // passes startScale.
            image.transform.localScale = Vector3.Lerp(targetScale, startScale, i);

            yield return null;
        }
    }


    IEnumerator AnimateFadeInPanel(float time, CanvasGroup panelObj, bool isFadeIn = false)
    {
        float i = 0.0f;
        float rate = 1.0f / time;

        while (i < 1.0f)
        {
            i += Time.unscaledDeltaTime * rate;

            // With isFadeIn false, as StartLoadOutAnimation calls it, alpha drops from 1 to 0 over
            // 1.3 s and the panel is then deactivated.
            panelObj.alpha = Mathf.Lerp(0, 1, isFadeIn ? i : (1 - i));
            yield return null;
        }
        if (!isFadeIn)
        {
            panelObj.gameObject.SetActive(false);
        }
    }

}
