/*
 * Shows the level-select screen and lets the player pick any level from 1 up to the highest
 * unlocked one, stored in PlayerPrefs under "biggestLevel". Start reads the saved values, and
 * shows the new-record marker according to newRecordOn, which scoreDisplayScript.OnDestroy sets.
 * Update raycasts the mouse position every frame. On a left-button release it compares the hit
 * collider with each button: play loads "storeScreen", and left and right step levelNum.
 */
using UnityEngine;

[System.Serializable]
public class UILevelScreen : MonoBehaviour {
	public AudioSource soundButton;
	
	public GameObject buttonStartScreenPlay;
	public GameObject buttonLevelLeft;
	public GameObject buttonLevelRight;
	[System.NonSerialized]
	public static int levelNum;
	public GameObject levelNumDisplay;
	
	public GameObject bestScoreDisplay;
	public GameObject ButtonGameCenter;
	public GameObject rankDisplay;
	public GameObject nameDisplay;
	
	[System.NonSerialized]
	public static bool newRecordOn;
	public GameObject newRecordDisplay;
	private Ray buttonray;
	private RaycastHit buttonhit;
	// Use this for initialization
	public void Start () {
		
		if (newRecordOn) {
			newRecordDisplay.active = true;
		}else{
			newRecordDisplay.active = false;
		}
		
		// GetInt returns 0 for a missing key, so a fresh install starts with level 1 unlocked.
		if (PlayerPrefs.GetInt("biggestLevel")==0) {
			PlayerPrefs.SetInt("biggestLevel",1);
		}
		levelNum = PlayerPrefs.GetInt("biggestLevel");
		levelNumDisplay.GetComponent<exSpriteFont>().text = levelNum.ToString();
		bestScoreDisplay.GetComponent<exSpriteFont>().text = "best score:"+PlayerPrefs.GetInt("bestscore");
		
	}
	
	// Update is called once per frame
	public void Update () {
		buttonray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		// On a miss buttonhit holds no collider, so none of the button tests below match.
		Physics.Raycast(buttonray,out buttonhit,40);
		
		
		
		if (Input.GetMouseButtonUp(0)) {
			if (buttonhit.collider == buttonStartScreenPlay.collider) {
			
				Application.LoadLevel("storeScreen");
				soundButton.Play();
				
				
				
				}
		
		
			
			if (buttonhit.collider == buttonLevelLeft.collider) {
				soundButton.Play();
				// Keeps levelNum at least 1: at level 1 the left button leaves it unchanged and
				// skips the display update.
				if (levelNum-1==0) {
					levelNum = 1;	
				}else{
					levelNum--;
					levelNumDisplay.GetComponent<exSpriteFont>().text = levelNum.ToString();
				}
			}
			if (buttonhit.collider == buttonLevelRight.collider) {
				soundButton.Play();
				// Stops at the highest unlocked level; with biggestLevel 3 and levelNum 3 nothing
				// changes.
				if (levelNum+1<=PlayerPrefs.GetInt("biggestLevel")) {
					levelNum++;
					levelNumDisplay.GetComponent<exSpriteFont>().text = levelNum.ToString();
				}
				print("+1");
			}
		}
		
	}
}
