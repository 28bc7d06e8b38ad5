using UnityEngine;

[System.Serializable]
public class playerTankUpScript : MonoBehaviour {
	/// <summary>
	/// Holds only inspector references; it has no behaviour of its own.
	/// </summary>
	public GameObject scoreDisplay;
	public GameObject beDestroy;
	public GameObject playerTankDown;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	}
}
