/*
 * Reveals a grid of UI images column by column, each fading in while it scales to 1.15 and spins a
 * full turn on randomly chosen axes, then triggers the character holder's Animator. The reverse
 * path plays the same motion backwards and deactivates everything. StartAnimation prepares colors
 * once, picks the axes and launches PlayNormalAnimation, which starts one AnimateAlpha coroutine
 * per image. The axes in x, y and z are shared by every image coroutine, so forward and reverse
 * spin the same way until the next start. Space and R drive the two paths while the object is
 * active.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AlphaLoaderView : MonoBehaviour
{
    public GameObject characterParent;
	public Transform[] characters;
	public GameObject[] rowsObjects;
	public List<Image> alphaSprites;
	public List<string> loadInstructions;
	public Text labelInstructions;
	public AnimationCurve animationCurve;
	public AnimationCurve rotationCurve;
	public AnimationCurve rotationCurve1;
	
	
	/// <summary>
	/// Each is 0 or 1 after StartAnimation; a 1 makes the images turn a full 360 degrees about that
	/// axis.
	/// </summary>
	public int x;
	public int y;
	public int z;
	public Color spriteColor;

	/// <summary>
	/// Set by SetSpritesRefernces from the row count and from the first row's child count, which is
	/// taken as every row's length.
	/// </summary>
	int spritesRowsNumber=0; 
	int spritesVerticleNumber=0;

	Vector3[] characterStartPos;
	Vector3[] characterLeftPos;
	Vector3[] characterRightPos;

	bool isInit;


	void Awake()
	{
        
    }

	void Update()
    {

		if(Input.GetKeyDown(KeyCode.Space))
        {
			StartAnimation();
			StartCoroutine(AnimateLabelAlpha(1,1));

        }

		if(Input.GetKeyDown(KeyCode.R))
        {
			StartCoroutine(PlayReverseAnimation());
        }

    }


	void SetSpritesRefernces()
	{
		// Only the first call reads the counts and resets colors to spriteColor; it needs at least
		// one entry in rowsObjects.
		if(isInit)return;

		isInit = true;

		spritesRowsNumber = rowsObjects.Length;
		spritesVerticleNumber = rowsObjects[0].transform.childCount;

		for (int i = 0; i < alphaSprites.Count; i++)
        {
			alphaSprites[i].color = spriteColor;
        }
	}

	/// <summary>
	/// Waits one second, then fades in at half rate, so with time 1 the fade-in takes about two
	/// seconds; after waitTime it fades out in about one second. Unscaled time keeps it moving when
	/// timeScale is zero.
	/// </summary>
	IEnumerator AnimateLabelAlpha(float time,float waitTime)
    {
		float rate = 1 / time;
		float i = 0f;

		labelInstructions.color = new Color(1f, 1f, 1f, 0);

		yield return new WaitForSecondsRealtime(1f);

		while(i < 1f)
        {
			i += rate * Time.unscaledDeltaTime*0.5f;
			labelInstructions.color = new Color(1f, 1f, 1f, i);
            yield return 0;
        }

		yield return new WaitForSecondsRealtime(waitTime);
		i = 1f;

		while (i > 0f)
		{
			i -= rate * Time.unscaledDeltaTime;
			labelInstructions.color = new Color(1f, 1f, 1f, i);
			yield return 0;
		}



    }



	IEnumerator StartAnimation(float time)
    {
		

		for (int i = 0; i < characters.Length; i++)
        {
			yield return StartCoroutine(AnimateCharacters(time/characters.Length,characters[i]));
        }
  


    }

    IEnumerator AnimateCharacters(float time,Transform targetChacter)
    {

		float rate = 1 / time;
		float i = 0f;

		while(i < 1f)
        {
			i += rate * Time.unscaledDeltaTime;

			targetChacter.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, animationCurve.Evaluate(i));

			yield return 0;

        }


	}

	IEnumerator AnimateCharacters1(float time, Transform targetChacter)
	{

		float rate = 1 / time;
		float i = 0f;

		while (i < 1f)
		{
			i += rate * Time.unscaledDeltaTime;

			targetChacter.localScale = Vector3.Lerp(Vector3.one * 2, Vector3.one, i);

			yield return 0;

		}
	}

	public void StartAnimation()
    {
		SetSpritesRefernces();

		gameObject.SetActive(true);

		// Integer Random.Range excludes its upper bound, so each axis is picked as 0 or 1 with
		// even odds.
		x = Random.Range(0, 2) != 1 ? 0 : 1;
		y = Random.Range(0, 2) != 1 ? 0 : 1;
		z = Random.Range(0, 2) != 1 ? 0 : 1;

		foreach (Image sprite in alphaSprites)
		{
			Color spriteColor = sprite.color;

			spriteColor.a = 0;

			sprite.color = spriteColor;

		}

		StartCoroutine(PlayNormalAnimation());

	}


	public void ReverseAnimation()
    {

		StartCoroutine(PlayReverseAnimation());


    }

	/// <summary>
	/// alphaSprites is read row-major, so row j, column i sits at j*spritesVerticleNumber+i. With 3
	/// rows of 4, column 1 starts images 1, 5 and 9 together, and the next column follows 0.05 s
	/// later. The characters appear once the last column has started, not finished.
	/// </summary>
	IEnumerator PlayNormalAnimation()
    {
		for (int i = 0; i < spritesVerticleNumber; i++)
        {
			for (int j = 0; j < spritesRowsNumber; j++)
			{

				StartCoroutine(AnimateAlpha(1, alphaSprites[j*spritesVerticleNumber + i], false));

			}

			yield return new WaitForSecondsRealtime(0.05f);
        }

		characterParent.SetActive(true);

		characterParent.GetComponent<Animator>().SetTrigger("Start");
		
    }

	IEnumerator PlayReverseAnimation()
    {
		characterParent.GetComponent<Animator>().SetTrigger("Reverse");

		// Gives the character Animator half a second of its reverse before the grid folds away in
		// the reveal's column order.
		yield return new WaitForSecondsRealtime(0.5f);

		for (int i = 0; i < spritesVerticleNumber; i++)
		{
			for (int j = 0; j < spritesRowsNumber; j++)
			{

				StartCoroutine(AnimateAlpha(1, alphaSprites[j * spritesVerticleNumber + i],true));

			}

			yield return new WaitForSecondsRealtime(0.05f);
		}

		characterParent.SetActive(false);

		yield return new WaitForSecondsRealtime(0.5f);

		gameObject.SetActive(false);
	}

	/// <summary>
	/// Both directions begin at alpha 0. Reverse evaluates rotationCurve at 1-i, so it plays the
	/// reveal backwards from the curve's end value. A full 360 degree turn ends at the same
	/// orientation as 0.
	/// </summary>
	IEnumerator AnimateAlpha(float time,Image sprite,bool isReverse = false)
    {
		sprite.gameObject.SetActive(true);

		Color tempColor = sprite.color;

		tempColor.a = 0;

		sprite.color = tempColor;

		float i = 0;

		float rate = 1/time;

		while(i < 1f)
        {
			i += rate * Time.unscaledDeltaTime;

			if(isReverse)
            {
				tempColor.a = Mathf.Lerp(0, 1, rotationCurve.Evaluate(1-i));

				sprite.color = tempColor;

				sprite.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one*1.15f, rotationCurve.Evaluate(1-i));

				sprite.transform.eulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(x * 360, y * 360, z * 360), rotationCurve.Evaluate(1-i));

			}
            else
            {
				tempColor.a = Mathf.Lerp(0, 1, rotationCurve.Evaluate(i));

				sprite.color = tempColor;

				sprite.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one*1.15f, rotationCurve.Evaluate(i));

				sprite.transform.eulerAngles = Vector3.Lerp(Vector3.zero, new Vector3(x*360 , y*360, z*360), rotationCurve.Evaluate(i));

			}

			

			yield return 0;

        }
		


	}

	IEnumerator AnimateReverseAlpha(float time, Image sprite)
	{
		
		Color tempColor = sprite.color;

		tempColor.a = 1;

		sprite.color = tempColor;

		float i = 0;

		float rate = 1 / time;

		while (i < 1f)
		{
			i += rate * Time.unscaledDeltaTime;

			tempColor.a = Mathf.Lerp(1, 0, rotationCurve1.Evaluate(i));

			sprite.color = tempColor;

			sprite.transform.localScale = Vector3.Lerp(Vector3.one*1.15f,Vector3.zero, rotationCurve1.Evaluate(i));

			sprite.transform.eulerAngles = Vector3.Lerp(new Vector3(x * 360, y * 360, z * 360),Vector3.zero,rotationCurve1.Evaluate(i));

			yield return 0;

		}
		

		sprite.gameObject.SetActive(false);
	}

	
}
