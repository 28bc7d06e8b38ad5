/*
 * Every half second shows allEnemy minus the shared score, and at zero marks a win, unlocks the
 * next level if this was the highest, and loads the menu.
 */
using UnityEngine;

[System.Serializable]
public class enemyLeftDisplayScript : MonoBehaviour
{
	public UI UI;
	
	public virtual void Start()
	{
		InvokeRepeating("checkEnemyNum", 0, 0.5f);
	}

	public virtual void  Update ()
	{
		if (Input.GetKeyDown("space"))
		{
			// Space sets the score one short of allEnemy, so the next kill ends the level.
			scoreDisplayScript.score=this.UI.allEnemy-1;
		}
	}
	
	public virtual void checkEnemyNum()
	{
		GetComponent<exSpriteFont>().text = ((this.UI.allEnemy-scoreDisplayScript.score) + " enemies left");
	
		if(scoreDisplayScript.score>=this.UI.allEnemy)
		{
			levelScreenTitleScript.titleStatus=1;
			if(UILevelScreen.levelNum==PlayerPrefs.GetInt("biggestLevel"))
			{
				PlayerPrefs.SetInt("biggestLevel",PlayerPrefs.GetInt("biggestLevel")+1 );
			}
			Application.LoadLevel("gameToMenu");
		}
	}
}
