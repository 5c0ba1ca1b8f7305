/*
 * Button subclass with inspector fields; its OnGUI button logs the aEnum value.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestButtonEditor : Button
{
	public Text aText;

	public Image aImage;
	
	
	public GameObject aGameObject;

	public SpriteMeshType aEnum;

	void OnGUI()
	{
		if (GUILayout.Button("11"))
		{
			Debug.Log(aEnum);
		} 
	}

}
