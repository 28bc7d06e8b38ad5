/*
 * Plays the object's animation after 2 seconds and destroys the object after 8.
 */
using UnityEngine;

[System.Serializable]
public class fadeOut : MonoBehaviour
{
	public virtual void Start()
	{
		Invoke("playAni",2);
		Invoke("DestroyMe",8);
	}

	public virtual void  Update () 
	{
	
	}
	
	public virtual void DestroyMe()
	{
		Destroy(gameObject);
	}
	
	public virtual void playAni()
	{
		animation.Play();
	}
}
