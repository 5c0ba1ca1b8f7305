/*
 * Turns the object about z by angle degrees in one step each time more than Interval seconds have
 * passed, at most once per frame.
 */
using UnityEngine;

public class SelfRotation2 : MonoBehaviour
{
    private float mTime;
    
    public float angle;

    public float Interval;

    // Update is called once per frame
    void Update()
    {
        if (Time.time - mTime > Interval)
        {
            mTime = Time.time;
            gameObject.transform.Rotate(Vector3.forward, angle);
        }
    }
}
