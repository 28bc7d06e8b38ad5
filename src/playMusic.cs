using UnityEngine;

[System.Serializable]
public class playMusic : MonoBehaviour {

	// Use this for initialization
	public void Start () {
		// Keeps the music object across scene loads so playback is not restarted.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
}
