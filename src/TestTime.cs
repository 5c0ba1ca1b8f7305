/*
 * A ShowTime button prints the whole days between two fixed dates.
 */
using System;
using UnityEngine;

public class TestTime : MonoBehaviour
{
    
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnGUI()
    {
	    if (GUILayout.Button("ShowTime"))
	    {
		    DateTime time1 = new DateTime(2015, 08, 22);
	        DateTime time2 = new DateTime(2015, 10, 22);  
	        print(DateDiff(time1,time2));
	    }
    }

    private static int DateDiff(DateTime dateStart, DateTime dateEnd)
    {
        // Round-tripping through the short date string drops the time of day under the current
        // culture, so 23:00 to 01:00 the next day counts as 1.
        DateTime start = Convert.ToDateTime(dateStart.ToShortDateString());
        DateTime end = Convert.ToDateTime(dateEnd.ToShortDateString());
        TimeSpan sp = end.Subtract(start);
        return sp.Days;
    }
}
