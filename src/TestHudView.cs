/*
 * OnGUI draws nothing, whether or not ifShow is set.
 */
using UnityEngine;

public class TestHudView : MonoBehaviour {
    public bool ifShow;
    void OnGUI()
    {
        if (ifShow)
        {
        }
         
    }
}
