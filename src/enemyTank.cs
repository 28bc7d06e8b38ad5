/*
 * Drives an enemy tank with two independent random timers. One picks a ground behaviour (stop,
 * chase, turn or reverse), and the other picks a vertical one (rise, sink or hold). Each behaviour
 * method raises its flag again once its time runs out, so Update rolls a new behaviour. The turret
 * is aimed at the player every frame, fires two-shot bursts and is pinned above the hull in
 * LateUpdate.
 */
using UnityEngine;

[System.Serializable]
public class enemyTank : MonoBehaviour
{
	public GameObject playerTank;
	public GameObject enemyTankUp;
	public Vector3 playerTankDir;
	public int tankState;
	public int tankState2;
	public bool canChangeState;
	public bool canChangeUpDownState;
	public float rateTime; 
	public float rateTime2;
	public float startChangeTime; 
	public float startChangeTime2; 
	public bool canSetRateTime;
	public float rotateSpeed;
	public int enemyTankHp;
	public GameObject bullet;
	public float fireRate;
	public int fireCishu;
	public float fireTime;
	public AudioClip soundFire;
	
	public GameObject firePovit;
	public GameObject firePovit2;
	
	public virtual void Start()
	{
		canChangeState=true;
		canChangeUpDownState=true;
		this.playerTank= GameObject.FindWithTag("playerTankDown");
		enemyTankHp=2;
	}

	public virtual void Update()
	{
    	playerTankDir=this.playerTank.transform.position-transform.position;
    	enemyTankUp.transform.forward=playerTankDir;//让炮筒正对playerTank
	    // Zeroing pitch and roll leaves only yaw, so the turret turns flat even when the player is
	    // higher or lower.
	    Vector3 angles=enemyTankUp.transform.eulerAngles;
	    angles.x=0;
	    enemyTankUp.transform.eulerAngles=angles;
	    angles=enemyTankUp.transform.eulerAngles;
	    angles.z=0;
	    enemyTankUp.transform.eulerAngles=angles;
		
    	if(canChangeState==true)
    	{
    		// Integer Random.Range excludes the top value, so this yields 1 to 4, one value per
    		// ground behaviour.
    		tankState= Random.Range(1,5);
    		rateTime= Random.Range(1.0f,2.5f);
    		canChangeState=false;
    		startChangeTime= Time.time;
    		if(tankState==3)
    		{
			    // Turning lasts 6 seconds longer, giving 7 to 8.5 seconds.
			    rateTime=rateTime+6;
			}
    	}
		if(tankState==1)
		{
			
			stopTank();
		}
		if(tankState==2)
		{
			goToPlayer();
			
		}
		if(tankState==3)
		{
			// The turn speed, 25 to 45 degrees a second either way, is re-rolled every frame.
			int turnDirection = Random.Range(1,3);
			if(turnDirection==1)
			{
				rotateSpeed= Random.Range(-45.0f,-25.0f);
			}
			if(turnDirection==2)
			{
				rotateSpeed= Random.Range(45.0f,25.0f);
			}
			tankTurn();
		}
		if(tankState==4)
		{
			tankGoBack();
		}
		
		
		if(canChangeUpDownState==true)
		{
			// Picks 1 to 9: 1 rises, 2 sinks and the other seven hold height, so a vertical move
			// comes up only two times in nine.
			tankState2= Random.Range(1, 10);
			rateTime2= Random.Range(1.0f,2.5f);
			canChangeUpDownState=false;
			startChangeTime2= Time.time;
		}
		if(tankState2==1)
		{
			
			tankGoUp();
		}
		if(tankState2==2)
		{
			
			tankGoDown();
		}
		if((tankState2==3)||(tankState2==4)||(tankState2==5)||(tankState2==6)||(tankState2==7)||(tankState2==8)||(tankState2==9))
		{
			
			tankStopUpDown();
		}
		
    	//fire
    	if(!(Time.time <= fireTime+fireRate))
    	{
    		// The first shot sets a 0.1 second gap, and the second brings fireCishu to 2 and sets
    		// a 5 second pause. Shots therefore go out in pairs, for example at t, about t+0.1,
    		// then about t+5.1.
    		fireRate=0.1f;
    		fireTime=Time.time;
    		fireCishu=fireCishu+1;
    		firePovit.animation.Stop();
			firePovit.animation.Play();
			firePovit2.animation.Stop();
			firePovit2.animation.Play();
   			AudioSource.PlayClipAtPoint(soundFire, transform.position, 1.0f);
   			// The shell spawns 3 units ahead of the turret along its forward axis and faces the
   			// player in full 3D, including height.
   			Instantiate(this.bullet, enemyTankUp.transform.position+enemyTankUp.transform.TransformDirection(new Vector3(0, 0, 3.0f)), Quaternion.LookRotation(playerTankDir));
   				
			if(fireCishu>=2)
			{
				firePovit.animation.Stop();
				firePovit.animation.Play();
				firePovit2.animation.Stop();
				firePovit2.animation.Play();
    			AudioSource.PlayClipAtPoint(soundFire, transform.position, 1.0f);
	    		fireRate=5;
    			fireCishu=0;
    		}
    	}
    	
	 }
	

	public virtual void tankGoUp()
	{
		if (Time.time <= startChangeTime2+rateTime2)
		{
			transform.Translate(2* transform.up * Time.deltaTime,Space.World);
			// Climbing is capped at this height, while sinking in tankGoDown has no limit.
			if (transform.position.y > 40.04788f)
			{
				Vector3 position=transform.position;
			 	position.y=40.04788f;
			 	transform.position=position;
			}
			
		}
		else
		{
			canChangeUpDownState=true;
		}
	
	}
		public virtual void tankGoDown()
	{
		if (Time.time <= startChangeTime2+rateTime2)
		{
			transform.Translate(-2* transform.up * Time.deltaTime,Space.World);
		}
		else
		{
			canChangeUpDownState=true;
		}
	
	}
		public virtual void tankStopUpDown()
	{
		if (!(Time.time <= startChangeTime2+rateTime2))
		{
			canChangeUpDownState=true;
		}
	}
	
	public virtual void stopTank()
	{
		// Stopping just waits out rateTime, then asks Update for a new ground state.
		if (!(Time.time <= startChangeTime+rateTime))
		{
    		canChangeState=true;
		}
	
	}
	
	public virtual void goToPlayer()
	{
		if (!(Time.time <= startChangeTime+rateTime))
		{
    		canChangeState=true;
		}
		else
		{
    		// Faces the player on the horizontal plane only, then drives at 5 units a second.
    		transform.forward=new Vector3(playerTankDir.x,0,playerTankDir.z);
    		transform.Translate(5*transform.forward* Time.deltaTime,Space.World);
		}
	
	}
	public virtual void tankTurn()
	{
		if (!(Time.time <= startChangeTime+rateTime))
		{
    		canChangeState=true;
		}
		else
		{
    		// Turning combines yaw at rotateSpeed with 3 units a second of forward travel, tracing
    		// an arc.
    		transform.Rotate(0, rotateSpeed*Time.deltaTime,0);
			 transform.Translate(3* transform.forward * Time.deltaTime,Space.World);
		}
		
	
	}
	public virtual void tankGoBack()
	{
		if (!(Time.time <= startChangeTime+rateTime))
		{
    		canChangeState=true;
		}
		else
		{
			transform.Translate(-3*transform.forward* Time.deltaTime,Space.World);
		}
			
	}
	
	
	public virtual void LateUpdate()
	{
		
    	//坦克炮台与位置同步
    	enemyTankUp.transform.position=transform.position+new Vector3(0, 0.75f, 0);
    }
}
