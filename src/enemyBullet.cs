/*
 * Flies an enemy shell forward at 40 units a second for up to 8 seconds, taking 3 player hit
 * points on contact and vanishing on untagged colliders.
 */
using UnityEngine;

[System.Serializable]
public class enemyBullet : MonoBehaviour
{
	public GameObject beHit;
	public GameObject beDestroy;
	
	public virtual void Start()
	{
		Destroy(gameObject, 8);
	}

	public virtual void  Update ()
	{
		transform.Translate(40*Vector3.forward*Time.deltaTime);
	}

	public virtual void OnTriggerEnter( Collider other)
	{
		if(other.collider.tag=="playerTankDown")
		{
			print("hit player");
			Instantiate(beHit, new Vector3(other.transform.position.x ,other.transform.position.y+0.38f ,other.transform.position.z),other.transform.rotation);
			// Once hit points are below 1, a hit only spawns the destruction effect; the game-over
			// check is in hpDisplayScript.
			if(other.GetComponent<playerTank>().playerTankHp < 1)
			{
				Instantiate(beDestroy,new Vector3(other.transform.position.x ,other.transform.position.y+0.38f ,other.transform.position.z), other.transform.rotation);
			}
			else
			{
				other.GetComponent<playerTank>().playerTankHp -= 3;
			}
			Destroy(gameObject);
		}
		if(other.collider.tag=="Untagged")
		{
			Destroy(gameObject);
		}
	}
}
