/*
 * Shows a floating heal label. bullet sets the static renderMe when it destroys a car, and the
 * next Update consumes it, resets the label position and enables it. The label drifts up 0.2 units
 * a second until setFontOff hides it one second later.
 */
using UnityEngine;

[System.Serializable]
public class hpPlus : MonoBehaviour
{
	[System.NonSerialized]
	public static bool renderMe;
	public bool aniStart;
	
	public virtual void Start()
	{
		 
	}

	public virtual void  Update ()
	{
		if(renderMe==true)
		{
			renderMe=false;
			aniStart=true;
			 gameObject.transform.localPosition=new Vector3(-0.9702432f, -0.1233893f, 2.455901f);
	
			GetComponent<exSpriteFont>().enabled=true;
			Invoke("setFontOff",1);
		}
		if(aniStart==true)
		{
			Vector3 localPos=gameObject.transform.localPosition;
			localPos.y=(gameObject.transform.localPosition.y+0.2f*Time.deltaTime);
			gameObject.transform.localPosition=localPos;
		}
	}
	
	
	public virtual void setFontOff()
	{	
		GetComponent<exSpriteFont>().enabled=false;
		aniStart=false;
	}
}
