/*
 * Records the starting position, then reacts to trigger contacts by tag: "RightTop" destroys the
 * object, zeroes the striker's count and advances the tutorial, while the other three corner tags
 * return it to the start.
 */
using UnityEngine;

public class Colling : MonoBehaviour
{
    public SlingShotTutorial_Manager manager;
    public Vector3 default_pos;
    public Striker_movement_Test striker;
    // Start is called before the first frame update
    void Start()
    {
        default_pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "RightTop")
        {
            // Unity destroys the object only at the end of the frame, so the next two lines still
            // run.
            Destroy(gameObject);
            striker.count = 0;
            manager.Step4();
        }
        if(other.gameObject.tag == "TopLeft" || other.gameObject.tag == "BottomRight" || other.gameObject.tag == "BottomLeft")
        {
            transform.position = default_pos;
            Debug.Log("Reset_pos");
        }
    }

}
