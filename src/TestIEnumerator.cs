using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestIEnumerator : MonoBehaviour
{
    public bool ifShow;
    private int count;
    private IEnumerator routine, routine2;
    TestOtherIEnumerator Other;

    IEnumerator fuck()
    {
        int current = count++;
        yield return new WaitForSeconds(1);
        Debug.Log("this is IEnumerator : " + current);
    }
    
    IEnumerator fuck2(int a)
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
                StartCoroutine(routine = fuck());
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
                StartCoroutine(routine2 = fuck2(2));
            }
            
            
            if (GUILayout.Button("StopCoroutine2Error"))
            {
                StopCoroutine(fuck2(1));
            }
            
            if (GUILayout.Button("StopCoroutine2Right"))
            {
                StopCoroutine(routine2);
            }
            
            if (GUILayout.Button("StartCoroutine and StopAllCoroutines"))
            {
                StartCoroutine(fuck());
                StopAllCoroutines();
            }
            
            if (GUILayout.Button("StartOtherCoroutine"))
            {
                StartCoroutine(Other.fuck());
            }
            
            if (GUILayout.Button("StartOtherCoroutine and StopAllCoroutines"))
            {
                StartCoroutine(Other.fuck());
                StopAllCoroutines();
            }
        }

    }
}


public class TestOtherIEnumerator
{ 
    private int count;
    
    public IEnumerator fuck()
    {
        int current = count++;
        yield return new WaitForSeconds(1);
        Debug.Log("this is Other's IEnumerator : " + current);
    }
    
}
