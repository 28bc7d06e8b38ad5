/*
 * Shows the static score, refreshed every half second. When destroyed, it saves a higher score as
 * the best and sets UILevelScreen.newRecordOn for the level screen.
 */
using UnityEngine;

[System.Serializable]
public class scoreDisplayScript : MonoBehaviour {
	[System.NonSerialized]
	public static int score;
	

	public int oldScore;
	// Use this for initialization
	public void Start () {
		score = 0;
		GetComponent<exSpriteFont>().text = "score:"+score.ToString();
		InvokeRepeating("checkScore",0,0.5f);
	}
	
	// Update is called once per frame
	public void Update () {
	}
	
	public void OnDestroy () {
		// Strictly greater, so tying the best score is not a record.
		if (score>PlayerPrefs.GetInt("bestscore")) {
			UILevelScreen.newRecordOn = true;
			PlayerPrefs.SetInt("bestscore",score);
		}else{
			UILevelScreen.newRecordOn = false;
		}
		print(PlayerPrefs.GetInt("bestscore"));
		
	}
	
	public void checkScore () {
		if (score>oldScore) {
			GetComponent<exSpriteFont>().text = "score:"+score.ToString();
			oldScore = score;
		}
	}
}
