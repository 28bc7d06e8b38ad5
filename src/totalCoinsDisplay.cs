/*
 * Shows the saved "totalCoins" value on this object's exSpriteFont, refreshing it every 0.2
 * seconds so spending elsewhere appears quickly.
 */
using UnityEngine;

[System.Serializable]
public class totalCoinsDisplay : MonoBehaviour {
	public virtual void Start () {
		checkCoins();
		InvokeRepeating("checkCoins",0,0.2f);
	}
	public virtual void Update () {
	}
	public virtual void checkCoins () {
		GetComponent<exSpriteFont>().text = "total coins : " + PlayerPrefs.GetInt("totalCoins");
	}
}
