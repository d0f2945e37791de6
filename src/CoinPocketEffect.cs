/*
 * Animates pocketed carrom coins on a UI canvas. A pooled coin image is placed at the pocket's
 * projected canvas position, flown to the white or black collection slot, grown along a curve and
 * hidden. The king is handled in separate calls: StartCoinPocketEffect only records where it was
 * pocketed, KingPocketEffect flies it to the cover spot, and KingCoverEffect or ReturnKingToBoard
 * move it on from there. Each movement is a coroutine chain of a translate followed by
 * ObjectScale. The shared isKingPocket flag decides whether ObjectScale hides the image and gives
 * its pool slot back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Tag.Carrom;

public class CoinPocketEffect : MonoBehaviour
{
    public Canvas can;
    public Camera uiCamera;
    public GameObject kingCoverPos;
    public Image kingImage;
    public Image[] coinImages;
    public Image[] dueCoinImages;
    public GameObject[] emptyCoinObject;
    public GameObject[] emptyKingCoinObject;
    public AnimationCurve scaleAnimationCurve;

    /// <summary>
    /// Next coinImages slot to use; advanced per pocketed coin and lowered again when a non-king
    /// animation finishes, both wrapped by the array length.
    /// </summary>
    private int tempCoinCounter;
    /// <summary>
    /// Seconds per translate. With CoinTranslate's 0.3 s lead-in, a coin travels for about 0.8 s
    /// before its scale pop starts.
    /// </summary>
    private float animationTime = 0.5f;
    /// <summary>
    /// Set true by KingPocketEffect and DueCoinEffect and false by StartCoinPocketEffect. While it
    /// is true, ObjectScale leaves the object visible and does not step the pool counter back.
    /// </summary>
    private bool isKingPocket;
    /// <summary>
    /// Canvas-space world position of the last pocketed king, written by StartCoinPocketEffect and
    /// used as KingPocketEffect's start point.
    /// </summary>
    private Vector3 kingPocketPosition;

    public void ShowView()
    {
        gameObject.SetActive(true);
        // Pooled images start hidden; CoinTranslate activates one only when its flight begins.
        DisableCoinImages();
    }

    public void HideView()
    {
        tempCoinCounter = 0;
        gameObject.SetActive(false);
    }

    public void StartCoinPocketEffect(Transform target, Coin coin)
    {
        int index = GameManager.Instance.currentGameMode.currentPlayer.index % 2;
        Vector3 targetPos = Vector3.zero;
        // The slot is placed first so that the world position read on the next line is where the
        // pocket appears on the canvas.
        coinImages[tempCoinCounter].rectTransform.anchoredPosition = GetScreenPosition(target, can, uiCamera);
        Vector3 position = coinImages[tempCoinCounter].transform.position;
        GameObject coinObject = coinImages[tempCoinCounter].gameObject;
        isKingPocket = false;
        if (coin.type == CoinType.WHITE)
        {
            targetPos = emptyCoinObject[0].transform.position;
            ThemeManager.Instance.CurrentTheme.ApplyWhiteCoinSpriteToImage(coinImages[tempCoinCounter]);
            StartCoroutine(CoinTranslate(animationTime, coinObject, position, targetPos));
        }
        else if (coin.type == CoinType.BLACK)
        {
            targetPos = emptyCoinObject[1].transform.position;
            ThemeManager.Instance.CurrentTheme.ApplyBlackCoinSpriteToImage(coinImages[tempCoinCounter]);
            StartCoroutine(CoinTranslate(animationTime, coinObject, position, targetPos));
        }
        else if (coin.type == CoinType.KING)
        {
            // The king gets no flight here; KingPocketEffect later starts from this recorded
            // position.
            kingPocketPosition = position;
        }
        // Advances for every coin type, the king included, so a king also uses up a slot. For
        // example, with 4 images, slot 3 wraps to 0.
        tempCoinCounter = (tempCoinCounter + 1) % coinImages.Length;
    }

    public void KingPocketEffect()
    {
        isKingPocket = true;
        // isKingPocket is raised before the coroutine starts, so the king image stays shown at the
        // cover spot after its scale pop.
        StartCoroutine(CoinTranslate(animationTime, kingImage.gameObject, kingPocketPosition, kingCoverPos.transform.position));
    }

    public void KingCoverEffect()
    {
        int index = GameManager.Instance.currentGameMode.currentPlayer.index % 2;
        // Moves the king from where it currently is to the king slot of the current player's side,
        // which is the player index modulo 2.
        StartCoroutine(CoinTranslate(animationTime, kingImage.gameObject, kingImage.transform.position, emptyKingCoinObject[index].transform.position));
    }

    public void ReturnKingToBoard()
    {
        // Moves in local space back to the parent's origin. KingReturnAnimation hides the image
        // after the pop, and ObjectScale also steps the pool counter back if isKingPocket is false
        // at that moment.
        StartCoroutine(KingReturnAnimation(0.5f, kingImage.gameObject, kingImage.transform.localPosition, Vector3.zero));
    }

    public void PlayerDue(Vector3 targetPos)
    {
        // Always starts at the first collection slot and reuses image 0, whatever colour the local
        // team plays. Only the sprite follows myTeam's coin type, and other coin types start no
        // animation.
        Vector3 position = emptyCoinObject[0].transform.position;
        GameObject coinObject = coinImages[0].gameObject;
        if (GameManager.Instance.currentGameMode.myTeam.coinType == CoinType.WHITE)
        {
            ThemeManager.Instance.CurrentTheme.ApplyWhiteCoinSpriteToImage(coinImages[0]);
            StartCoroutine(CoinTranslate(animationTime, coinObject, position, targetPos));
        }
        else if (GameManager.Instance.currentGameMode.myTeam.coinType == CoinType.BLACK)
        {
            ThemeManager.Instance.CurrentTheme.ApplyBlackCoinSpriteToImage(coinImages[0]);
            StartCoroutine(CoinTranslate(animationTime, coinObject, position, targetPos));
        }
    }

    public void DueCoinEffect(CoinType coinType, Vector3 targetPos)
    {
        GameObject coinObject = null;
        Vector3 localPosition = Vector3.zero;
        
        // targetPos is a world point. It is converted to centred canvas coordinates because
        // KingReturnAnimation moves localPosition rather than position.
        Vector3 targetPosition = GetWorldToUIPosition(targetPos, can);
        // Raised so that ObjectScale neither hides the due image nor touches the pool counter;
        // KingReturnAnimation hides the image itself.
        isKingPocket = true;
        if (coinType == CoinType.BLACK)
        {
            coinObject = dueCoinImages[1].gameObject;
            localPosition = emptyCoinObject[1].transform.localPosition;
        }                
        else if (coinType == CoinType.WHITE)
        {
            coinObject = dueCoinImages[0].gameObject;
            localPosition = emptyCoinObject[0].transform.localPosition;
        }
        coinObject.SetActive(true);
        StartCoroutine(KingReturnAnimation(0.5f, coinObject, localPosition, targetPosition));
    }

    public Vector3 GetWorldToUIPosition(Vector3 pos, Canvas canvas)
    {
        Vector3 WantedPos;
        float _x = canvas.GetComponent<RectTransform>().sizeDelta.x;
        float _y = canvas.GetComponent<RectTransform>().sizeDelta.y;
        float _WidthRatio = Camera.main.WorldToScreenPoint(pos).x / Screen.width;
        float _HeightRatio = Camera.main.WorldToScreenPoint(pos).y / Screen.height;
        WantedPos = new Vector3(_x * _WidthRatio - _x / 2, _HeightRatio * _y - _y / 2);
        return WantedPos;
    }

    /// <summary>
    /// Same mapping as GetWorldToUIPosition, for a transform, projected through Camera.main.
    /// Example: a 1080x1920 canvas on a 1080x1920 screen and a screen point of (810, 480) give
    /// ratios 0.75 and 0.25, so x = 810 - 540 = 270 and y = 480 - 960 = -480.
    /// </summary>
    private static Vector3 GetScreenPosition(Transform t, Canvas canvas, Camera cam)
    {
        Vector3 WantedPos;
        float _x = canvas.GetComponent<RectTransform>().sizeDelta.x;
        float _y = canvas.GetComponent<RectTransform>().sizeDelta.y;
        float _WidthRatio = Camera.main.WorldToScreenPoint(t.position).x / Screen.width;
        float _HeightRatio = Camera.main.WorldToScreenPoint(t.position).y / Screen.height;
        WantedPos = new Vector3(_x * _WidthRatio - _x / 2, _HeightRatio * _y - _y / 2);
        return WantedPos;
    }

    /// <summary>
    /// Copies the two team views' king cover positions into emptyKingCoinObject, taking them from
    /// the 1v1 or 2v2 view set depending on the game type.
    /// </summary>
    private void SetEmptyGameObjectPosition()
    {
        if (GameManager.Instance.gameType == GameType.OneVsOne)
        {
            emptyKingCoinObject[0].transform.position = GameplayUIManager.Instance.gameplayView.playerTeamViews1v1[0].goKingCover.transform.position;
            emptyKingCoinObject[1].transform.position = GameplayUIManager.Instance.gameplayView.playerTeamViews1v1[1].goKingCover.transform.position;
        }
        else
        {
            emptyKingCoinObject[0].transform.position = GameplayUIManager.Instance.gameplayView.playerTeamViews2v2[0].goKingCover.transform.position;
            emptyKingCoinObject[1].transform.position = GameplayUIManager.Instance.gameplayView.playerTeamViews2v2[1].goKingCover.transform.position;
        }
    }

    private void DisableCoinImages()
    {
        for (int i = 0; i < coinImages.Length; i++)
            coinImages[i].gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike CoinTranslate, this has no lead-in delay, moves localPosition, waits for the scale
    /// pop to finish and then hides the object.
    /// </summary>
    private IEnumerator KingReturnAnimation(float time, GameObject obj, Vector3 startPos, Vector3 targetPos)
    {
        float i = 0f;
        float rate = 1f / time;
        while (i < 1f)
        {
            // rate is 1/time, so 0.5 s gives a rate of 2 and the loop lasts about 0.5 s at any
            // frame rate. Lerp clamps t at 1, so the last frame lands exactly on the target.
            i += Time.deltaTime * rate;
            obj.transform.localPosition = Vector3.Lerp(startPos, targetPos, i);
            yield return null;
        }
        yield return StartCoroutine(ObjectScale(0.15f, obj));
        
        obj.SetActive(false);
        yield break;
    }

    private IEnumerator CoinTranslate(float time, GameObject obj, Vector3 startPos, Vector3 targetPos)
    {
        // The pause runs before the object is activated, so the image stays hidden until it starts
        // moving.
        yield return new WaitForSeconds(0.3f);
        float i = 0f;
        float rate = 1f / time;
        obj.SetActive(true);
        while (i < 1f)
        {
            i += Time.deltaTime * rate;
            obj.transform.position = Vector3.Lerp(startPos, targetPos, i);
            yield return null;
        }
        // The scale pop is started without waiting for it, so CoinTranslate ends at once while
        // ObjectScale keeps running on this component.
        StartCoroutine(ObjectScale(0.15f, obj));
        
        yield break;
    }

    private IEnumerator ObjectScale(float time, GameObject obj)
    {
        float i = 0f;
        float rate = 1f / time;
        while (i < 1f)
        {
            i += Time.deltaTime * rate;
            // Scale goes from 1x toward 1.5x by the curve's value, so what the curve returns near
            // t = 1 sets the size the object is left at.
            obj.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 1.5f, scaleAnimationCurve.Evaluate(i));
            yield return null;
        }
        if(!isKingPocket)
        {
            obj.SetActive(false);
            // Gives one slot back by stepping the counter down with wrap-around. Adding Length
            // before the modulo keeps it non-negative: with four images, 0 becomes (0 + 4 - 1) % 4
            // = 3.
            tempCoinCounter = (tempCoinCounter + coinImages.Length - 1) % coinImages.Length;
        }
    }
}
