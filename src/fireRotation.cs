/*
 * Keeps the object's forward axis pointed at fireTarget every frame.
 */
using UnityEngine;

[System.Serializable]
public class fireRotation : MonoBehaviour
{
	public GameObject fireTarget;
	
	public virtual void Start()
	{
	}

	public virtual void Update ()
	{
			transform.forward=fireTarget.transform.position-transform.position;
	}
}
