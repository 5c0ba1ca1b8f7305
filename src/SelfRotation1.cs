/*
 * Spins the object about its z axis at Speed degrees per second, independent of frame rate.
 */
using UnityEngine;

public class SelfRotation1 : MonoBehaviour
{
    public int Speed;

    void Update()
    {
        gameObject.transform.Rotate(Vector3.forward, Speed * Time.deltaTime);
    }
}
