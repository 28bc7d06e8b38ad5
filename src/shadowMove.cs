/*
 * Each LateUpdate moves this object to apache's x and z, keeping its own height, and sets its yaw
 * to apache's yaw minus 90 degrees.
 */
using UnityEngine;

[System.Serializable]
public class shadowMove : MonoBehaviour {
	public Transform apache;
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
	
	public void LateUpdate () {
		Vector3 positionX = transform.position;
		positionX.x = apache.position.x;
		transform.position = positionX;
		Vector3 positionZ = transform.position;
		positionZ.z = apache.position.z;
		transform.position = positionZ;
		Vector3 angles = transform.eulerAngles;
		angles.y = apache.eulerAngles.y-90;
		transform.eulerAngles = angles;
	}
}
