/*
 * Shows timing marks for opening a view as red OnGUI labels. The load, instantiate, OnInit and
 * OnEnter phases each have a start and an end static field, and a matching property returns end
 * minus start. The fields are public statics, so any code can record them without a reference to
 * this component.
 */
using UnityEngine;

public class TestInsTime : MonoBehaviour
{
    public bool ifShow;

    public static string ViewName;
    public static float StartAddLoad;
    public static float EndAddLoad;
    public static float StartAddInstatntiate;
    public static float EndAddInstatntiate;
    public static float OnInitBegin;
    public static float OnInitEnd;
    public static float StartOnEnterBegin;
    public static float StartOnEnterExit;
    
    public static float LoadTime
    {
        // E.g. StartAddLoad 1.2 and EndAddLoad 1.5 give 0.3; if only the start is set, the result
        // is its negative.
        get { return EndAddLoad - StartAddLoad; }
    }

    public static float InstatntiateTime
    {
        get { return EndAddInstatntiate - StartAddInstatntiate; }
    }

    public static float OnInitTime
    {
        get { return OnInitEnd - OnInitBegin; }
    }

    public static float OnEnterTime
    {
        // StartOnEnterExit serves as the end mark of the OnEnter phase.
        get { return StartOnEnterExit - StartOnEnterBegin; }
    }

    void OnGUI()
    {
        GUI.color = Color.red;
        if (ifShow)
        {
            GUILayout.Label("Open view name : " + ViewName);
            GUILayout.Label("StartAddLoad : " + StartAddLoad);
            GUILayout.Label("EndAddLoad : " + EndAddLoad);
            GUILayout.Label("LoadTime : " + LoadTime);
            GUILayout.Label("StartAddInstatntiate : " + StartAddInstatntiate);
            GUILayout.Label("EndAddInstatntiate : " + EndAddInstatntiate);
            GUILayout.Label("InstatntiateTime : " + InstatntiateTime);
            GUILayout.Label("OnInitBegin : " + OnInitBegin);
            GUILayout.Label("OnInitEnd : " + OnInitEnd);
            GUILayout.Label("OnInitTime : " + OnInitTime);
            GUILayout.Label("StartOnEnterBegin : " + StartOnEnterBegin);
            GUILayout.Label("StartOnEnterExit : " + StartOnEnterExit);
            GUILayout.Label("OnEnterTime : " + OnEnterTime);
        }
    }
}
