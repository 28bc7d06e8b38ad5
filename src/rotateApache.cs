/*
 * Spins its object around world up at 30 degrees per second.
 */
using UnityEngine;

[System.Serializable]
public class rotateApache : MonoBehaviour {
	public virtual void Start () {
	}
	public virtual void Update () {
		transform.Rotate(Vector3.up,30 * Time.deltaTime,Space.World);
	}
}
