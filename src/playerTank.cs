/*
 * Flies the player's helicopter from touch input. Start turns the upgrades stored in PlayerPrefs
 * under the "buyed..." keys into speed, hit points, laser charges and burst size, and picks which
 * model is shown. Each frame Update calls touchControll, which raycasts every touch against
 * on-screen colliders: a left area steers and moves, a right area turns tankUp and asks for a
 * burst on release, and separate buttons climb, descend, fire the laser and rush. Update then
 * fires the requested burst and takes a laser charge once LaserFinish has flagged fireLaser.
 * LateUpdate keeps tankUp half a unit above this object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class playerTank : MonoBehaviour {

	/// <summary>
	/// Set when a touch on the right area ends; Update clears it after fireCishuLimit shots.
	/// </summary>
	public bool fireBullet;
	
	public GameObject bullet;
	public float fireRate;
	public float fireTime;
	public Vector3 moveDirection;
	/// <summary>
	/// Vector2.zero here means no drag is being tracked; the old position is an anchor that trails
	/// the finger, and the difference is touchMoveVector.
	/// </summary>
	public Vector2 oldTouchMovePos;
	public float oldTouchMoveTime;
	public Vector2 newTouchMovePos;
	public float newTouchMoveTime;
	public Vector2 touchMoveVector;
	
	public Vector2 oldTouchRotatePos;
	public Vector2 newTouchRotatePos;
	public Vector2 touchRotateVector;
	
	public GameObject tankUp;
	public GameObject leftScreen;
	public GameObject rightScreen;
	public int translateSpeed;
	
	public GameObject firePovit;
	public GameObject firePovit2;
	
	public AudioClip soundFire;
	public AudioClip soundLaser;
	public AudioClip soundRush;
	public GameObject laserDisplay;
	
	public int playerTankHp;
	
	/// <summary>
	/// Counts shots in the current burst; it goes back to 0 when it reaches fireCishuLimit.
	/// </summary>
	public int fireCishu;
	public int fireCishuLimit;
	public bool fireLaser;
	public GameObject buttonLaser;
	public GameObject buttonRush;
	public Transform laserCenter1;
	public Transform laserCenter2;
	
	public GameObject laserLine1;
	public GameObject laserLine2;
	public Vector3 testVector3;
	
	public GameObject buttonClimb;
	public GameObject buttonDescend;
	/// <summary>
	/// Time.time when the current climb touch began; it is used to speed up a held climb.
	/// </summary>
	public float climbTime;
	public float descendTime;
	public int climbSpeed;
	public int descendSpeed;
	
	public GameObject apacheModel;
	public GameObject cameraRotation;
	
	public GameObject nativeApacheModel;
	public GameObject nativeHelicopterModel;
	public GameObject line1;
	public GameObject line2;

	
	/// <summary>
	/// Raycasts each touch's screen position up to 20 units and checks the hit collider against
	/// every control, so one touch can run several branches. The position fields keep their values
	/// between frames, which makes a drag act like a joystick anchored where the finger landed.
	/// </summary>
	public void touchControll () {
	
		RaycastHit hit = new RaycastHit();
		for (int i=0; i<Input.touchCount; i++) {
			Ray ray = Camera.main.ScreenPointToRay(new Vector3(Input.touches[i].position.x,Input.touches[i].position.y,0));
			hit = new RaycastHit();
			Physics.Raycast(ray,out hit,20);
			//=============TOUCHMOVE===================
			if (hit.collider == leftScreen.collider) {
			
				newTouchMovePos = Input.touches[i].position;
				// On the first frame of a drag the anchor is set to the finger, so the vector
				// starts at zero.
				if (oldTouchMovePos==Vector2.zero) {
					oldTouchMovePos = newTouchMovePos;
					touchMoveVector = Vector2.zero;
				}
				// Dead zone: a squared offset of 20 or less leaves touchMoveVector and the heading
				// unchanged. Beyond it, the offset is mapped into tankUp's frame with screen y as
				// forward, and the heading turns part of the way toward it each frame. For
				// example, an offset of (30,40) at 60 fps moves forward about 1/30 of the way
				// toward tankUp's (30,0,40).
				if (! ((newTouchMovePos-oldTouchMovePos).sqrMagnitude<=20)) {
					touchMoveVector = newTouchMovePos - oldTouchMovePos;
					testVector3 = tankUp.transform.TransformDirection(new Vector3(touchMoveVector.x,0,touchMoveVector.y));
					transform.forward = Vector3.Lerp(transform.forward,tankUp.transform.TransformDirection(new Vector3(touchMoveVector.x,0,touchMoveVector.y)),Time.deltaTime*2);
				}
				if (! ((newTouchMovePos-oldTouchMovePos).sqrMagnitude<=21)) {
					// The anchor creeps toward the finger by about deltaTime of the gap each
					// frame, so a held drag slowly shrinks.
					oldTouchMovePos = Vector2.Lerp(oldTouchMovePos,newTouchMovePos,Time.deltaTime);
					
				}
				if (touchMoveVector.x>=8) {
					// localEulerAngles are in 0..360, so together these ranges allow rolling only
					// within 30 degrees of level, at 50 degrees per second.
					if (((apacheModel.transform.localEulerAngles.z>-30)&&(apacheModel.transform.localEulerAngles.z<30))||((apacheModel.transform.localEulerAngles.z>330)&&(apacheModel.transform.localEulerAngles.z<390))) {
						apacheModel.transform.Rotate(-Vector3.forward*50*Time.deltaTime);
					}
				}
				if (touchMoveVector.x<=-8) {
					if (((apacheModel.transform.localEulerAngles.z>-30)&&(apacheModel.transform.localEulerAngles.z<30))||((apacheModel.transform.localEulerAngles.z>330)&&(apacheModel.transform.localEulerAngles.z<390))) {
						apacheModel.transform.Rotate(Vector3.forward*50*Time.deltaTime);
					}
				}
				// Pitch has its own limits: 20 degrees one way and 15 the other.
				if (touchMoveVector.y>=2) {
					if (((apacheModel.transform.localEulerAngles.x>-20)&&(apacheModel.transform.localEulerAngles.x<20))||((apacheModel.transform.localEulerAngles.x>340)&&(apacheModel.transform.localEulerAngles.x<380))) {
						apacheModel.transform.Rotate(Vector3.right*50*Time.deltaTime);
					}
				}
				if (touchMoveVector.y<=-2) {
					if (((apacheModel.transform.localEulerAngles.x>-15)&&(apacheModel.transform.localEulerAngles.x<15))||((apacheModel.transform.localEulerAngles.x>345)&&(apacheModel.transform.localEulerAngles.x<375))) {
						apacheModel.transform.Rotate(-Vector3.right*50*Time.deltaTime);
					}
				}
				
			}
			//===============TOUMOVE END==============
			
			//=============TOUCHMOVE TRANSLATE ========
			
			if (hit.collider == leftScreen.collider) {
				// touchMoveVector keeps its last value inside the dead zone, so a finger held
				// still after a drag keeps the craft moving at translateSpeed units per second.
				if (touchMoveVector.sqrMagnitude<=20) {
					
				}else{
					transform.Translate(translateSpeed*transform.forward*Time.deltaTime,Space.World);
				}
			}
			//===============TOUMOVE TRANSLATE END==============
			
			
			//==============TOUCH CLIMB & DESCEND===================
			if (hit.collider == buttonClimb.collider) {
					transform.Translate(climbSpeed*transform.up*Time.deltaTime,Space.World);
					
					// Caps the height at this value.
					if (transform.position.y>=56.04788f) {
						transform.position = new Vector3(transform.position.x,56.04788f,transform.position.z);
					}
					// Pressing climb drops any right-area drag, so the next rotate touch anchors
					// afresh.
					newTouchRotatePos = Vector2.zero;
					oldTouchRotatePos = Vector2.zero;
					touchRotateVector = Vector2.zero;
					
					if (Input.touches[i].phase==TouchPhase.Began) {
						climbTime = Time.time;	
					}
					// A hold longer than 0.5 seconds raises the speed from 6 to 18; releasing sets
					// it back.
					if(Time.time-climbTime>0.5f){
						climbSpeed = 18;//up speed change 6 to 18
					}
					if (Input.touches[i].phase==TouchPhase.Ended) {
						climbSpeed = 6;//reset climb speed
					}
				
			}
			if (hit.collider == buttonDescend.collider) {
					transform.Translate(-descendSpeed*transform.up*Time.deltaTime,Space.World);
					newTouchRotatePos = Vector2.zero;
					oldTouchRotatePos = Vector2.zero;
					touchRotateVector = Vector2.zero;
			
				if (Input.touches[i].phase==TouchPhase.Began) {
						descendTime = Time.time;	
					}
					if(Time.time-descendTime>0.5f){
						descendSpeed = 18;//down speed change 6 to 18
					}
					
					if (Input.touches[i].phase==TouchPhase.Ended) {
						descendSpeed = 6;//reset descend speed
					}
					
					// Floor: the craft never goes below a height of 0.36.
					if (transform.position.y<=0.36f) {
						transform.position = new Vector3(transform.position.x,0.36f,transform.position.z);
					}
			}
			
				
			// Clears the anchor so the next drag starts fresh; touchMoveVector itself is not
			// cleared here.
			if (Input.touches[i].phase==TouchPhase.Ended&&hit.collider == leftScreen.collider) {
				//touch reset
				newTouchMovePos = Vector2.zero;
				oldTouchMovePos = Vector2.zero;
			}
			
			
			//===============TOUCH ROTATE=================
			if (hit.collider == rightScreen.collider) {
				newTouchRotatePos = Input.touches[i].position;
				if (oldTouchRotatePos==Vector2.zero) {
					oldTouchRotatePos = newTouchRotatePos;
					touchRotateVector = Vector2.zero;
				}
				// The same anchor scheme as the left area, with a dead zone of 8 and an anchor
				// that follows at a third of the rate.
				if (! ((newTouchRotatePos-oldTouchRotatePos).sqrMagnitude<=8)) {
					touchRotateVector = newTouchRotatePos - oldTouchRotatePos;
				}
				if (! ((newTouchRotatePos-oldTouchRotatePos).sqrMagnitude<=8)) {
					oldTouchRotatePos = Vector2.Lerp(oldTouchRotatePos,newTouchRotatePos,Time.deltaTime/3);
					
				}
				
				
			}
			
			if (hit.collider == rightScreen.collider) {
				// Yaw rate is 0.3 times the x offset in degrees per second; an offset of 100 turns
				// tankUp 30 degrees per second.
				if (touchRotateVector.x>=8) {
					
					tankUp.transform.Rotate(0,0.3f*Time.deltaTime*touchRotateVector.x,0);
				}
				if (touchRotateVector.x<=-8) {
					
					// The two negations cancel, so this is the same formula for leftward offsets;
					// offsets between -8 and 8 do not turn.
					tankUp.transform.Rotate(0,0.3f*-Time.deltaTime*-touchRotateVector.x,0);
				}
				
				
			}
			//===============TOUCH ROTATE END=================
			if (Input.touches[i].phase==TouchPhase.Ended&&hit.collider == rightScreen.collider) {
				newTouchRotatePos = Vector2.zero;
				oldTouchRotatePos = Vector2.zero;
				fireBullet = true;
			}
			
			//================BUTTON LASER=======================
			if (Input.touches[i].phase==TouchPhase.Began) {
				if (hit.collider == buttonLaser.collider) {
					if (PlayerPrefs.GetInt("laser")>0) {
						
						laserLine1.active = true;
						laserLine2.active = true;
						
						AudioSource.PlayClipAtPoint(soundLaser,transform.position,1);
						StartCoroutine(rotateLaser(laserCenter1,laserCenter2,0.5f));
						Invoke("LaserFinish",0.5f);
					}else{
						newTouchMovePos = Vector2.zero;
						oldTouchMovePos = Vector2.zero;
						
						newTouchRotatePos = Vector2.zero;
						oldTouchRotatePos = Vector2.zero;
					}
				}
			}
			
			// The button is deactivated at once, so later frames no longer hit it. The left area
			// is off for 1.2 s, as long as tankRush runs, and rush comes back after 5 s.
			if (hit.collider == buttonRush.collider) {
					AudioSource.PlayClipAtPoint(soundRush,transform.position,1);
					StartCoroutine(tankRush());
					buttonRush.active = false;
					leftScreen.active = false;
					Invoke("turnLeftScreenOn",1.2f);
					Invoke("turnButtonRushOn",5);
				}
		}
		
		// && binds tighter than ||, so any one of the four groups is enough. hit is the last
		// touch's result. The model's x and z quaternion components ease toward tankUp's at
		// 4×deltaTime per frame, and y is copied.
		if ((touchMoveVector.y<8)&&(touchMoveVector.y>-8) || (touchMoveVector.x<2)&&(touchMoveVector.x>-2)||(Input.touchCount == 0)||(Input.touchCount == 1&&hit.collider == rightScreen.collider)) {
			Quaternion rotationX = apacheModel.transform.rotation;
			rotationX.x = Mathf.Lerp(apacheModel.transform.rotation.x,tankUp.transform.rotation.x,Time.deltaTime*4);
			apacheModel.transform.rotation = rotationX;
			Quaternion rotationZ = apacheModel.transform.rotation;
			rotationZ.z = Mathf.Lerp(apacheModel.transform.rotation.z,tankUp.transform.rotation.z,Time.deltaTime*4);
			apacheModel.transform.rotation = rotationZ;
			Quaternion rotationY = apacheModel.transform.rotation;
			rotationY.y = tankUp.transform.rotation.y;
			apacheModel.transform.rotation = rotationY;
		}
	}
	
	
	public void Start () {
		// Missing keys read as 0, so with no purchases the basic model, speed 6, 100 hp, 3 laser
		// charges and one-shot bursts are used. Values outside 0..4 leave the Inspector values,
		// and leave "laser" unchanged.
		if (PlayerPrefs.GetInt("buyedapache")==1) {
			nativeApacheModel.gameObject.SetActiveRecursively(true);
			nativeHelicopterModel.gameObject.SetActiveRecursively(false);
		}else{
			nativeApacheModel.gameObject.SetActiveRecursively(false);
			nativeHelicopterModel.gameObject.SetActiveRecursively(true);
		}
	
		//*****FIRERATE******
		fireRate = 0.1f;
		fireCishu = 0;
		// Makes fireTime+fireRate equal 0, so the first burst is not held back.
		fireTime = -fireRate;
		climbSpeed = 6;
		descendSpeed = 6;
		//CHANGE PLAYER PROPERTY
		if (PlayerPrefs.GetInt("buyedspeed")==0) {
			translateSpeed = 6;
		}else if(PlayerPrefs.GetInt("buyedspeed")==1){
			translateSpeed = 9;
		}else if(PlayerPrefs.GetInt("buyedspeed")==2){
			translateSpeed = 10;
		}else if(PlayerPrefs.GetInt("buyedspeed")==3){
			translateSpeed = 12;
		}else if(PlayerPrefs.GetInt("buyedspeed")==4){
			translateSpeed = 14;
		}
		if (PlayerPrefs.GetInt("buyedhp")==0) {
			playerTankHp = 100;
		}else if(PlayerPrefs.GetInt("buyedhp")==1){
			playerTankHp = 150;
		}else if(PlayerPrefs.GetInt("buyedhp")==2){
			playerTankHp = 200;
		}else if(PlayerPrefs.GetInt("buyedhp")==3){
			playerTankHp = 250;
		}else if(PlayerPrefs.GetInt("buyedhp")==4){
			playerTankHp = 300;
		}
		if (PlayerPrefs.GetInt("buyedlaser")==0) {
			// Laser charges are refilled from the upgrade level each time this starts, not carried
			// over.
			PlayerPrefs.SetInt("laser",3);
		}else if(PlayerPrefs.GetInt("buyedlaser")==1){
			PlayerPrefs.SetInt("laser",5);
		}else if(PlayerPrefs.GetInt("buyedlaser")==2){
			PlayerPrefs.SetInt("laser",7);
		}else if(PlayerPrefs.GetInt("buyedlaser")==3){
			PlayerPrefs.SetInt("laser",9);
		}else if(PlayerPrefs.GetInt("buyedlaser")==4){
			PlayerPrefs.SetInt("laser",12);
		}
		if (PlayerPrefs.GetInt("buyedbullet")==0) {
			fireCishuLimit = 1;
		}else if(PlayerPrefs.GetInt("buyedbullet")==1){
			fireCishuLimit = 2;
		}else if(PlayerPrefs.GetInt("buyedbullet")==2){
			fireCishuLimit = 3;
		}else if(PlayerPrefs.GetInt("buyedbullet")==3){
			fireCishuLimit = 4;
		}else if(PlayerPrefs.GetInt("buyedbullet")==4){
			fireCishuLimit = 5;
		}
	}	
	/// <summary>
	/// Steers by touch, then fires the requested burst: one bullet each fireRate, fireCishuLimit of them. A laser
	/// that has finished takes one charge.
	/// </summary>
	public void Update () {
		touchControll();
		// Shots are at least fireRate apart; with a limit of 3, one release gives three shots
		// about 0.1 s apart.
		if (fireBullet&&!(Time.time<=fireTime+fireRate)) {
			fireTime = Time.time;
			fireCishu++;
			firePovit.animation.Stop();
			firePovit.animation.Play();
			firePovit2.animation.Stop();
			firePovit2.animation.Play();
			AudioSource.PlayClipAtPoint(soundFire,transform.position,1);
			// Each bullet spawns 3 units ahead of tankUp along its facing.
			Instantiate(bullet,tankUp.transform.position+tankUp.transform.TransformDirection(new Vector3(0,0,3)),tankUp.transform.rotation);
			if (fireCishu>=fireCishuLimit) {
				fireCishu = 0;
				fireBullet = false;
			}
		}
		if (fireLaser) {
			fireLaser = false;
			PlayerPrefs.SetInt("laser",PlayerPrefs.GetInt("laser")-1);
		}
	}
	
	/// <summary>
	/// Sweeps the two pivots in opposite directions between 20 and -20 degrees of y. i grows by
	/// deltaTime/time, so with time 0.5 the sweep ends after about 0.5 s; Lerp clamps i, so the
	/// last frame lands on the end angles.
	/// </summary>
	public IEnumerator rotateLaser(Transform thisTransform1,Transform thisTransform2,float time){
		float i = 0;
		float rate = 1/time;
		while (i < 1) {
			i +=Time.deltaTime * rate;
			Vector3 angles1 = thisTransform1.localEulerAngles;
			angles1.y = Mathf.Lerp(20,-20,i);
			thisTransform1.localEulerAngles = angles1;
			
			
			Vector3 angles2 = thisTransform2.localEulerAngles;
			angles2.y = Mathf.Lerp(-20,20,i);
			thisTransform2.localEulerAngles = angles2;
			
			yield return null;
		}
	}
	
	/// <summary>
	/// For about 1.2 s it moves 40 units per second along tankUp's forward, about 48 units in all,
	/// and pitches the model while it is within 20 degrees of level.
	/// </summary>
	public IEnumerator tankRush(){
		line1.active = true;
		line2.active = true;
		float i = 0;
		while (i<1.2f) {
			if (((apacheModel.transform.localEulerAngles.x>-20)&&(apacheModel.transform.localEulerAngles.x<20))||((apacheModel.transform.localEulerAngles.x>340)&&(apacheModel.transform.localEulerAngles.x<380))) {
				apacheModel.transform.Rotate(Vector3.right*50*Time.deltaTime);
			}
			i+=Time.deltaTime;
			transform.Translate(40*tankUp.transform.forward*Time.deltaTime,Space.World);
			yield return null;
		}
	}
	
	
	
	/// <summary>
	/// Called by Invoke 1.2 s after a rush; it also hides the rush lines shown by tankRush.
	/// </summary>
	public void turnLeftScreenOn(){
		leftScreen.active = true;
		line1.active = false;
		line2.active = false;
	}
	public void turnButtonRushOn(){
		buttonRush.active = true;
	}
	
	//**********LASER END************
	public void LaserFinish(){
		fireLaser = true;
		laserLine1.active = false;
		laserLine2.active = false;
	}
	
	
	public void LateUpdate () {
		// LateUpdate runs after every Update, so tankUp follows this frame's final position.
		tankUp.transform.position = transform.position+new Vector3(0,0.5f,0);
		
	}
	
	/// <summary>
	/// Linear mapping: remap(5,0,10,0,100) gives 50; equal from1 and to1 divide by zero.
	/// </summary>
	public float remap (float value,float from1,float to1,float from2,float to2) {
    return (value - from1)/(to1-from1)*(to2-from2) + from2;
	}
}
