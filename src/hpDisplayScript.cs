/*
 * Polls the player tank five times a second and shows its hit points. Below 1, it sets the title
 * status to 2 and loads the menu scene.
 */
using UnityEngine;

[System.Serializable]
public class hpDisplayScript : MonoBehaviour
{
	public GameObject Tank;
	
	public virtual void Start()
	{
		GetComponent<exSpriteFont>().text = "hp:100";
		InvokeRepeating("getPlayerHp",0,0.2f);
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void getPlayerHp() 
	{
		GetComponent<exSpriteFont>().text = ("hp:" + Tank.GetComponent<playerTank>().playerTankHp.ToString());
	
		if(Tank.GetComponent<playerTank>().playerTankHp < 1)
		{
			levelScreenTitleScript.titleStatus=2;
			Application.LoadLevel("gameToMenu");
		}
	}
}
