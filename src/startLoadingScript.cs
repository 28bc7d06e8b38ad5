using UnityEngine;

[System.Serializable]
public class startLoadingScript : MonoBehaviour {

	// Use this for initialization
	public void Start () {
	// Boot scene; it moves straight to the level screen.
	Application.LoadLevel("levelScreen");
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
