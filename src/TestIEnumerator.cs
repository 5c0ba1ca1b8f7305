/*
 * Debug panel of buttons that start and stop coroutines to show how StopCoroutine and
 * StopAllCoroutines match them. routine and routine2 hold started enumerators so they can be
 * stopped later; TestOtherIEnumerator supplies a coroutine from a plain class that runs on this
 * MonoBehaviour.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestIEnumerator : MonoBehaviour
{
    public bool ifShow;
    private int count;
    private IEnumerator routine, routine2;
    TestOtherIEnumerator Other;

    IEnumerator LogAfterASecond()
    {
        // StartCoroutine runs the body up to its first yield at once, so each start takes its own
        // number right away and logs it one second later.
        int current = count++;
        yield return new WaitForSeconds(1);
        Debug.Log("this is IEnumerator : " + current);
    }
    
    IEnumerator LogIntAfterASecond(int a)
    { 
        yield return new WaitForSeconds(1);
        Debug.Log("this is int IEnumerator : " +a);
    }

    void Awake()
    {
        Other = new TestOtherIEnumerator();
    }

    void OnGUI()
    {
        if (ifShow)
        {
            if (GUILayout.Button("StartCoroutine"))
            {
                StartCoroutine(routine = LogAfterASecond());
            }
            
            if (GUILayout.Button("StopCoroutine"))
            {
                StopCoroutine(routine);
            }
            
            if (GUILayout.Button("StopAllCoroutines"))
            {
                StopAllCoroutines();
            }
            
            if (GUILayout.Button("StartCoroutine2"))
            {
                StartCoroutine(routine2 = LogIntAfterASecond(2));
            }
            
            
            if (GUILayout.Button("StopCoroutine2Error"))
            {
                // This passes a new enumerator that was never started, so it matches nothing and
                // the routine2 coroutine keeps running.
                StopCoroutine(LogIntAfterASecond(1));
            }
            
            if (GUILayout.Button("StopCoroutine2Right"))
            {
                StopCoroutine(routine2);
            }
            
            if (GUILayout.Button("StartCoroutine and StopAllCoroutines"))
            {
                // The body runs up to its first yield, so count still increments, but
                // StopAllCoroutines stops it before anything is logged.
                StartCoroutine(LogAfterASecond());
                StopAllCoroutines();
            }
            
            if (GUILayout.Button("StartOtherCoroutine"))
            {
                StartCoroutine(Other.LogAfterASecond());
            }
            
            if (GUILayout.Button("StartOtherCoroutine and StopAllCoroutines"))
            {
                // The coroutine belongs to this MonoBehaviour, which started it, so
                // StopAllCoroutines here stops it too.
                StartCoroutine(Other.LogAfterASecond());
                StopAllCoroutines();
            }
        }

    }
}


public class TestOtherIEnumerator
{ 
    private int count;
    
    public IEnumerator LogAfterASecond()
    {
        int current = count++;
        yield return new WaitForSeconds(1);
        Debug.Log("this is Other's IEnumerator : " + current);
    }
    
}
