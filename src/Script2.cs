using UnityEngine;

public class Script2 : MonoBehaviour {
    private bool isUpdate;
    private bool isLateUpdate;

    // Use this for initialization
    void Awake () {
        Debug.Log("Script2 ========= Awake");
    }
	
	// Update is called once per frame
	void Update () {
		// The flags make each callback log only once, showing the order of Awake, Update and
		// LateUpdate.
		if(!isUpdate)
		{
			Debug.Log("Script2 ========= Update");
			isUpdate = true;
		} 
	}
	
	void LateUpdate()
	{
		if(!isLateUpdate)
		{
			Debug.Log("Script2 ========= LateUpdate");
			isLateUpdate = true;
		}
	}
}
