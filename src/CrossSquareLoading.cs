/*
 * Shows and hides a grid of UI images as a diagonal sweep. Each image scales, fades and rotates
 * in, diagonal by diagonal, from the top-right corner to the bottom-left. The reverse sweep runs
 * from bottom-left back to top-right and then deactivates the object. During Awake, Init flattens
 * the rows' children into imagesSquare in row-major order, and every pattern addresses images by
 * row*columnsCount+column. canStartAnimation blocks a new sweep while one is running. Tile timing
 * uses scaled time, so it halts when timeScale is zero.
 */
using UnityEngine;
using System.Collections;

public class CrossSquareLoading : MonoBehaviour {

    public GameObject[] rowsObject;
    public float animationTime = 0.5f;
    public float delayTime = 0.1f;
    public float rotationValue;
    public Vector3 rotationDirection;
    public Vector2 imagePivot;
    public AnimationCurve scaleCurve;
    public AnimationCurve rotateCurve;
    public AnimationCurve colorCurve;

    private UnityEngine.UI.Image[] imagesSquare;

    private int rowsCount;
    private int columnsCount;

    /// <summary>
    /// Cleared by both cross sweeps and set again only after their last tile has had animationTime
    /// to finish.
    /// </summary>
    private bool canStartAnimation = true;

    void Awake()
    {
        Init();
    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Space))
        {

            StartLoadAnimation();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            StartReverseLoadAnimation();
        }
    }

    public void StartLoadAnimation()
    {
        gameObject.SetActive(true);
        if (canStartAnimation)
        {
            StartCoroutine(AnimateCrossPattern());
            
        }
    }

    public void StartReverseLoadAnimation()
    {
        if (canStartAnimation)
        {

            StartCoroutine(AnimateReverseCrossPattern());

        }
    }

    /// <summary>
    /// Editor helper that renames every tile; it also stores rowsCount and columnsCount.
    /// </summary>
    [ContextMenu("ChangeAllImageName")]
    public void ChangeAllImageName()
    {
        rowsCount = rowsObject.Length;
        columnsCount = rowsObject[0].transform.GetChildCount();

        for (int i = 0; i < rowsCount; i++)
        {

            for (int j = 0; j < columnsCount; j++)
            {

                rowsObject[i].transform.GetChild(j).name = "ImageBlack";
            }

        }

    }

    /// <summary>
    /// Uses rowsCount as last set by Init or ChangeAllImageName; if neither has run, it renames
    /// nothing.
    /// </summary>
    [ContextMenu("ChangeAllRowName")]
    public void ChangeAllRowName()
    {
        for (int i = 0; i < rowsCount; i++)
        {
            rowsObject[i].name = "Row " + (i + 1);
        }
    }

    /// <summary>
    /// Requires at least one row, takes the first row's child count as every row's length, and
    /// expects each child to carry an Image. The pivot is the point each tile scales and rotates
    /// around. Zero scale hides the grid until a sweep shows it.
    /// </summary>
    void Init()
    {

        rowsCount = rowsObject.Length;
        columnsCount = rowsObject[0].transform.GetChildCount();

        imagesSquare = new UnityEngine.UI.Image[rowsCount * columnsCount];

        for (int i = 0; i < rowsCount; i++)
        {

            for (int j = 0; j < columnsCount; j++)
            {

                imagesSquare[columnsCount * i + j] = rowsObject[i].transform.GetChild(j).GetComponent<UnityEngine.UI.Image>();

                imagesSquare[columnsCount * i + j].GetComponent<RectTransform>().pivot = imagePivot;
            }

        }

        for (int i = 0; i < imagesSquare.Length; i++)
        {

            imagesSquare[i].transform.localScale = Vector3.zero;
        }
    }

    IEnumerator AnimateSquarePattern()
    {

        for (int i = 0; i < (rowsCount <= columnsCount ? columnsCount : rowsCount) / 2; i++)
        {

            for (int j = i; j < columnsCount - i - 1; j++)
            {

                StartCoroutine(AnimateImage(animationTime, imagesSquare[columnsCount * i + j]));

                StartCoroutine(AnimateImage(animationTime, imagesSquare[(rowsCount * columnsCount - 1) - (columnsCount * i + j)]));


            }

            for (int k = i + 1; k < rowsCount - i; k++)
            {

                StartCoroutine(AnimateImage(animationTime, imagesSquare[columnsCount * k + i]));

                StartCoroutine(AnimateImage(animationTime, imagesSquare[(rowsCount * columnsCount - 1) - (columnsCount * k + i)]));

            }

            yield return new WaitForSeconds(delayTime);
        }

        if (rowsCount % 2 == 0 && columnsCount % 2 == 0)
        {

            StartCoroutine(AnimateImage(animationTime, imagesSquare[(rowsCount / 2) * columnsCount + columnsCount / 2]));
        }
    }

    IEnumerator AnimateReverseSquarePattern()
    {

        if (rowsCount % 2 == 0 && columnsCount % 2 == 0)
        {

            StartCoroutine(AnimateImage(animationTime, imagesSquare[(rowsCount / 2) * columnsCount + columnsCount / 2],true));
        }

        yield return new WaitForSeconds(delayTime);

        for (int i = 0; i < (rowsCount <= columnsCount ? columnsCount : rowsCount) / 2; i++)
        {

            for (int j = i; j < columnsCount - i - 1; j++)
            {

                StartCoroutine(AnimateImage(animationTime, imagesSquare[columnsCount * i + j],true));

                StartCoroutine(AnimateImage(animationTime, imagesSquare[(rowsCount * columnsCount - 1) - (columnsCount * i + j)],true));


            }

            for (int k = i + 1; k < rowsCount - i; k++)
            {

                StartCoroutine(AnimateImage(animationTime, imagesSquare[columnsCount * k + i],true));

                StartCoroutine(AnimateImage(animationTime, imagesSquare[(rowsCount * columnsCount - 1) - (columnsCount * k + i)],true));

            }

            yield return new WaitForSeconds(delayTime);
        }


    }


    /// <summary>
    /// Each pass of the first loop starts the diagonal that ends at row i's last column, walking
    /// up-left by subtracting columnsCount+1. For a 3 by 3 grid, row 0 gives image 2, row 1 gives 5
    /// and 1, and row 2 gives 8, 4 and 0. The second loop then adds 3 and 7, then 6, one diagonal
    /// per delayTime.
    /// </summary>
    IEnumerator AnimateCrossPattern()
    {

        canStartAnimation = false;

        for (int i = 0; i < rowsCount; i++)
        {


            for (int j = 0; j < i+1 && j < columnsCount; j++)
            {

                StartCoroutine(AnimateImage(animationTime, imagesSquare[(i+1) * columnsCount - 1 - j * (columnsCount + 1)]));
            }

            yield return new WaitForSeconds(delayTime);
        }

        // Second loop fills the remaining diagonals, moving down-right by columns+1 each step: those
        // that start on the top row (i below 0, from column -i) and those in column 0 of lower rows.
        for (int i = rowsCount - columnsCount + 1; i < rowsCount; i++)
        {

            for (int j = Mathf.Max(0, -i); j < rowsCount-i; j++)
            {

                StartCoroutine(AnimateImage(animationTime, imagesSquare[i * columnsCount + j * (columnsCount + 1)]));
            }

            yield return new WaitForSeconds(delayTime);
        }

        // Lets the last diagonal finish before a new sweep may start.
        yield return new WaitForSeconds(animationTime); 

        canStartAnimation = true;

        yield return null;
    }



    /// <summary>
    /// Mirrors the show sweep. For a 3 by 3 grid, the first loop hides 6, then 3 and 7, then 0, 4
    /// and 8, and the second loop hides 5 and 1, then 2.
    /// </summary>
    IEnumerator AnimateReverseCrossPattern()
    {
        canStartAnimation = false;

        for (int i = rowsCount - 1; i >= 0; i--)
        {


            for (int j = 0; j < rowsCount-i && j < columnsCount; j++)
            {

                StartCoroutine(AnimateImage(animationTime, imagesSquare[i * columnsCount + j*(columnsCount+1)],true));
            }

            yield return new WaitForSeconds(delayTime);
        }

        // Then the diagonals that start on the top row right of column 0, each walked up-left from
        // its end in the last column or the last row.
        for (int i = columnsCount - 2; i >= 0 ; i--)
        {

            for (int j = Mathf.Max(0, i - rowsCount + 1); j < i+1 && j < columnsCount; j++)
            {

                StartCoroutine(AnimateImage(animationTime, imagesSquare[(i + 1) * columnsCount - 1 - j * (columnsCount + 1)],true));
            }

            yield return new WaitForSeconds(delayTime);
        }

        // Waits for the last tiles to finish, since deactivating the object stops its running
        // coroutines.
        yield return new WaitForSeconds(animationTime);

        canStartAnimation = true;

        gameObject.SetActive(false);

        yield return null;
    }


    /// <summary>
    /// Scale and alpha use LerpUnclamped, so curve values outside 0 to 1 overshoot, which allows a
    /// bounce. Reverse evaluates each curve at 1-i, playing the show backwards. The current color's
    /// RGB is kept and only alpha moves.
    /// </summary>
    IEnumerator AnimateImage(float time, UnityEngine.UI.Image imageObj,bool isRevese = false)
    {

        float i = 0;
        float rate = 1/time;

        Vector3 startScale = Vector3.zero;
        Vector3 targetScale = Vector3.one;

        Color startColor = imageObj.color;
        Color targetColor = imageObj.color;
        startColor.a = 0f;
        targetColor.a = 1f;

        while (i < 1f)
        {

            i +=  Time.deltaTime * rate;

            imageObj.transform.localScale = Vector3.LerpUnclamped(startScale,targetScale,scaleCurve.Evaluate(!isRevese ? i : 1 - i));

            imageObj.color = Color.LerpUnclamped(startColor,targetColor,colorCurve.Evaluate(!isRevese ? i : 1 - i));

            imageObj.transform.eulerAngles = Vector3.Lerp(Vector3.zero, rotationDirection * rotationValue, rotateCurve.Evaluate(!isRevese ? i : 1 - i));



            yield return null;

        }

        // The last step can carry i past 1, so scale and color are set to their exact end values
        // afterwards.
        if(isRevese)
        {
            imageObj.transform.localScale = startScale;
            imageObj.color = startColor;
        }
        else
        {
            imageObj.transform.localScale = targetScale;
            imageObj.color = targetColor;
        }
    }
}
