/*
 * Loads the "GTATANK" scene as soon as this component starts.
 */
using UnityEngine;

[System.Serializable]
public class menuLoadGameScript : MonoBehaviour {
	public virtual void Start () {
		Application.LoadLevel("GTATANK");
	}
	public virtual void Update () {
	}
}
