/*
 * Shows the stored laser count, rereading PlayerPrefs every frame and rewriting the text only when
 * it differs from the last shown value.
 */
using UnityEngine;

[System.Serializable]
public class laserDisplayScript : MonoBehaviour
{
	public int oldLaser;
	
	public virtual void Start()
	{
		
		GetComponent<exSpriteFont>().text = ("laser:" + PlayerPrefs.GetInt("laser").ToString());
	}
	public virtual void Update()
	{
		if(PlayerPrefs.GetInt("laser") != oldLaser)
		{
			GetComponent<exSpriteFont>().text = ("laser:" + PlayerPrefs.GetInt("laser").ToString());
			oldLaser=PlayerPrefs.GetInt("laser");
		}
	}
}
