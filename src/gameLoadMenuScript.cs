using UnityEngine;

[System.Serializable]
public class gameLoadMenuScript : MonoBehaviour
{
	
	// Use this for initialization
	public virtual void Start() {
	    	// This scene only passes through to the level screen.
	    	Application.LoadLevel("levelScreen");
	    
	}
	
	// Update is called once per frame
	public virtual void Update() {
	}
}
