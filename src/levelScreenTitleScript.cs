using UnityEngine;

[System.Serializable]
public class levelScreenTitleScript : MonoBehaviour {
	/// <summary>
	/// Set before loading this screen: 0 select, 1 win, 2 lose; other values keep the font's own
	/// text.
	/// </summary>
	[System.NonSerialized]
	public static int titleStatus;
	// Use this for initialization
	public void Start () {
		if (titleStatus==0) {
			GetComponent<exSpriteFont>().text = "select level";
		}
		if (titleStatus==1) {
			GetComponent<exSpriteFont>().text = "you win!";
		}
		if (titleStatus==2) {
			GetComponent<exSpriteFont>().text = "you lose!";
		}
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
