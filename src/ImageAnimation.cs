using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This is a script that allows you to create 2D animations using pure 
/// C#, and calling it from Unity.
/// All you need to do is drag this script over the game object you want 
/// to animate.
/// You can also set the speed and a array of sprites to cycle through.
/// </summary>

[ExecuteInEditMode]
public class ImageAnimation : MonoBehaviour {

    /// <summary>
    /// One sprite step happens each time the accumulated time reaches 1. With speed 50 that is
    /// about every 0.02 seconds, but never more than one step per frame.
    /// </summary>
    public float speed = 50.0f;
    public Sprite[] sprites;
    private float time;
    private int index;

    private Image image;

    // Use this for initialization
    void Start()
    {
        // Without an Image component nothing animates. The sprites array must hold at least one
        // sprite, or index 0 throws.
        if (GetComponent<Image>() != null)
        {
            image = GetComponent<Image>();
            image.sprite = sprites[index];
            StartCoroutine(StartAnimation());
        }
    }

    IEnumerator StartAnimation()
    {
        while (true)
        {
            time += Time.deltaTime * speed;
            if (time >= 1.0f)
            {
                index++;
                if (index == sprites.Length)
                {
                    index = 0;
                }

                image.sprite = sprites[index];
                // Leftover time past 1 is dropped rather than carried over.
                time = 0;
            }
            yield return 0;
        }
    }
}
