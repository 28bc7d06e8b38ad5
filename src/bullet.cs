/*
 * Moves the player's shell and resolves what it hits. Enemies lose a hit point or are removed with
 * a score and coin gain. A car tag destroys the car and gives the player ten hit points. Untagged
 * colliders just stop the shell.
 */
using UnityEngine;

[System.Serializable]
public class bullet : MonoBehaviour
{
	public GameObject scoreDisplay;
	public GameObject beHit;
	public GameObject beDestroy;
	public GameObject playerTankDown;
	
	public virtual void Start()
	{
		// A stored buyedrange of 1 lets the shell live 5 seconds instead of 3, so at 60 units a
		// second it reaches 300 rather than 180 units.
		if (PlayerPrefs.GetInt("buyedrange")==1)
		{
			Destroy(gameObject, 5);
		}
		else
		{
			Destroy(gameObject, 3);
		}	
		scoreDisplay= GameObject.FindWithTag("scoreDisplay");
		playerTankDown=GameObject.FindWithTag("playerTankDown");
	}

	public virtual void  Update ()
	{
		transform.Translate(60*Vector3.forward*Time.deltaTime);
	}

	public virtual void OnTriggerEnter( Collider other)
	{
		if(other.collider.tag=="enemy")
		{
			print("hit enemy");
			// Destroy is deferred to the end of the frame, so the rest of this handler still runs.
			Destroy(gameObject);
			Instantiate(beHit, new Vector3(other.transform.position.x ,other.transform.position.y+0.38f ,other.transform.position.z),other.transform.rotation);
			// Enemies start at 2 hit points, so the first hit lowers that to 1 and the second hit
			// takes this branch.
			if (other.GetComponent<enemyTank>().enemyTankHp <= 1)
			{
				PlayerPrefs.SetInt("totalCoins",PlayerPrefs.GetInt("totalCoins")+1 );
				
				foreach( Transform i in other.transform.parent)
				{
					Destroy(i.gameObject);
				}	
				scoreDisplayScript.score=scoreDisplayScript.score+1;
				Instantiate(beDestroy, new Vector3(other.transform.position.x ,other.transform.position.y+0.38f ,other.transform.position.z),other.transform.rotation);
			
				Destroy(other.transform.parent.gameObject);
			}
			else
			{
				other.GetComponent<enemyTank>().enemyTankHp -= 1;
			}
		}
		if(other.collider.tag=="Untagged")
		{
			Destroy(gameObject);
		}
			
		if(other.collider.tag=="car")
		{
			foreach( Transform i in other.transform)
			{
				Destroy(i.gameObject);
			}	
			hpPlus.renderMe = true;
			playerTankDown.GetComponent<playerTank>().playerTankHp += 10;
			Instantiate(beDestroy, new Vector3(other.transform.position.x ,other.transform.position.y+0.38f ,other.transform.position.z),other.transform.rotation);
			Destroy(other.gameObject);
			Destroy(gameObject);
		}
	}
}
