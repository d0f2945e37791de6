/*
 * While enabled, sweeps this transform's euler angles from fromRotation to toRotation over
 * timeToComplete seconds, keeps parent shown for one more second, hides it for one second, and
 * repeats. Disabling stops the cycle, and enabling restarts it from fromRotation.
 */
using System.Collections;
using UnityEngine;

public class RotationAnimation : MonoBehaviour
{
    public Vector3 fromRotation;
    public Vector3 toRotation;
    public float timeToComplete;
    public GameObject parent;

    private void OnEnable()
    {
        StartCoroutine(DoAnimation());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    public void SetRotation(Vector3 fromRotation, Vector3 toRotation)
    {
        this.fromRotation = fromRotation;
        this.toRotation = toRotation;
    }

    IEnumerator DoAnimation()
    {
        transform.eulerAngles = fromRotation;
        while (true)
        {
            parent.gameObject.SetActive(true);
            float i = 0;
            while (i < 1.0f)
            {
                // The fields are read every frame, so a SetRotation call takes effect mid-sweep.
                i += Time.deltaTime / timeToComplete;
                transform.eulerAngles = Vector3.Lerp(fromRotation, toRotation, i);
                yield return 0;
            }
            yield return new WaitForSeconds(1f);
            parent.gameObject.SetActive(false);
            yield return new WaitForSeconds(1f);
        }
    }
}
