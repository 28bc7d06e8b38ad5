/*
 * Runs a two-page store screen: each frame a ray from the mouse picks a collider, and on
 * left-button release that collider is matched against each button to play, buy or flip pages.
 * Purchases persist in PlayerPrefs and spend from "totalCoins": a one-time 400-coin unlock stored
 * as "buyedapache", and four upgrade tracks ("buyedspeed", "buyedhp", "buyedlaser", "buyedbullet")
 * that rise one level per 200 coins up to 4. The static itemNum selects the page, changeItem shows
 * that page's objects, and checkStars redraws the level stars from the saved values. Buy clicks do
 * not redraw stars themselves; the repeating checkStars started in Start picks up new levels
 * within two seconds.
 */
using UnityEngine;

[System.Serializable]
public class UIStoreScreen : MonoBehaviour {
	public AudioSource soundButton;
	public GameObject buttonPlay;
	public GameObject buttonBuy;
	public GameObject buttonRestore;
	public GameObject buttonItemLeft;
	public GameObject buttonItemRight;
	/// <summary>
	/// Current store page, held between 1 and 2 by the arrow handlers; being static it is shared by
	/// every instance, and Start resets it to 1.
	/// </summary>
	[System.NonSerialized]
	public static int itemNum;
	/// <summary>
	/// Overwritten in Start by the object tagged "music", which the Play button destroys before
	/// changing scene.
	/// </summary>
	public GameObject music;
	/// <summary>
	/// Refilled every frame by Update, but only the hit collider is read, and only on mouse-up
	/// frames.
	/// </summary>
	private Ray buttonray;
	private RaycastHit buttonhit;
	public GameObject item1Apache;
	public GameObject item3Speed;
	public GameObject iitem4Hp;
	public GameObject item5Damage;
	public GameObject item6Reload;
	public GameObject item7Attack;
	public GameObject item8Laser100;
	public GameObject item9Laser300;
	public GameObject item2All;
	public GameObject buttonBuySpeed;
	public GameObject buttonBuyHp;
	public GameObject buttonBuyLaser;
	public GameObject buttonBuyBullet;
	/// <summary>
	/// One filled star and one outline per upgrade track and level 1 to 4: a filled star marks an
	/// owned level, an outline marks the next level to buy, and checkStars sets them all.
	/// </summary>
	public GameObject starSpeed1;
	public GameObject starSpeedOutline1;
	public GameObject starHp1;
	public GameObject starHpOutline1;
	public GameObject starLaser1;
	public GameObject starLaserOutline1;
	public GameObject starBullet1;
	public GameObject starBulletOutline1;
	public GameObject starSpeed2;
	public GameObject starSpeedOutline2;
	public GameObject starHp2;
	public GameObject starHpOutline2;
	public GameObject starLaser2;
	public GameObject starLaserOutline2;
	public GameObject starBullet2;
	public GameObject starBulletOutline2;
	public GameObject starSpeed3;
	public GameObject starSpeedOutline3;
	public GameObject starHp3;
	public GameObject starHpOutline3;
	public GameObject starLaser3;
	public GameObject starLaserOutline3;
	public GameObject starBullet3;
	public GameObject starBulletOutline3;
	public GameObject starSpeed4;
	public GameObject starSpeedOutline4;
	public GameObject starHp4;
	public GameObject starHpOutline4;
	public GameObject starLaser4;
	public GameObject starLaserOutline4;
	public GameObject starBullet4;
	public GameObject starBulletOutline4;
	/// <summary>
	/// Resets the page to 1 without calling changeItem, so the first visible page comes from which
	/// objects the scene starts with active; checkStars runs now and then every 2 seconds so the
	/// stars follow levels bought since the last refresh.
	/// </summary>
	public virtual void Start () {
		itemNum = 1;
		music = GameObject.FindWithTag("music");
		InvokeRepeating("checkStars", 0, 2);
	}
	public virtual void Update () {
		// Casts from the mouse's screen point up to 20 units; the return value is ignored and the
		// handlers below compare buttonhit.collider against each button's collider.
		buttonray = Camera.main.ScreenPointToRay(new Vector3(Input.mousePosition.x,Input.mousePosition.y,0));
		Physics.Raycast(buttonray,out buttonhit,20);
		// Every button acts on release of the left button, and each one tests the hit collider in
		// its own independent check.
		if (Input.GetMouseButtonUp(0)) {
			if (buttonhit.collider == buttonPlay.collider) {
				// Drops the menu music before switching to the "menuToGame" scene.
				Object.Destroy(music.gameObject);
				Application.LoadLevel("menuToGame");
				soundButton.Play();
			}
			if (buttonhit.collider == buttonBuy.collider) {
				// One-time unlock, skipped once "buyedapache" is nonzero or while fewer than 400
				// coins are saved; for example 450 coins leaves 50.
				if (PlayerPrefs.GetInt("buyedapache") == 0 && PlayerPrefs.GetInt("totalCoins") >= 400) {
					PlayerPrefs.SetInt("buyedapache", 1);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 400);
				}
				soundButton.Play();
			}
			if (buttonhit.collider == buttonItemLeft.collider) {
				// Lower bound: on page 1, 1 - 1 is 0 so the page stays 1; the page and stars are
				// redrawn either way.
				if (itemNum - 1 != 0) {
					itemNum--;
				}
				changeItem();
				checkStars();
				soundButton.Play();
			}
			if (buttonhit.collider == buttonItemRight.collider) {
				// Upper bound: on page 2, 2 + 1 is 3 so the page stays 2.
				if (itemNum + 1 != 3) {
					itemNum++;
				}
				changeItem();
				checkStars();
				soundButton.Play();
			}
			if (buttonhit.collider == buttonBuySpeed.collider) {
				// Levels are tested from 3 down to 0 so one click raises at most one level: at
				// level 1 with 500 coins only the level-1 block matches, leaving level 2 and 300
				// coins, because the higher checks have already run. In ascending order one click
				// would chain 0 to 4 while coins lasted. At level 4, or with under 200 coins,
				// nothing changes, but the click sound still plays.
				if (PlayerPrefs.GetInt("buyedspeed") == 3 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
					PlayerPrefs.SetInt("buyedspeed", 4);
				}
				if (PlayerPrefs.GetInt("buyedspeed") == 2 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
					PlayerPrefs.SetInt("buyedspeed", 3);
				}
				if (PlayerPrefs.GetInt("buyedspeed") == 1 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
					PlayerPrefs.SetInt("buyedspeed", 2);
				}
				if (PlayerPrefs.GetInt("buyedspeed") == 0 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
					PlayerPrefs.SetInt("buyedspeed", 1);
				}
				soundButton.Play();
			}
			if (buttonhit.collider == buttonBuyHp.collider) {
				// Same descending one-level-per-click rule for "buyedhp"; writing the level before
				// the coins gives the same result.
				if (PlayerPrefs.GetInt("buyedhp") == 3 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedhp", 4);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedhp") == 2 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedhp", 3);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedhp") == 1 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedhp", 2);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedhp") == 0 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedhp", 1);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				soundButton.Play();
			}
			if (buttonhit.collider == buttonBuyLaser.collider) {
				// Same descending rule for "buyedlaser".
				if (PlayerPrefs.GetInt("buyedlaser") == 3 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedlaser", 4);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedlaser") == 2 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedlaser", 3);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedlaser") == 1 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedlaser", 2);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedlaser") == 0 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedlaser", 1);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				soundButton.Play();
			}
			if (buttonhit.collider == buttonBuyBullet.collider) {
				// Same descending rule for "buyedbullet".
				if (PlayerPrefs.GetInt("buyedbullet") == 3 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedbullet", 4);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedbullet") == 2 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedbullet", 3);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedbullet") == 1 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedbullet", 2);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				if (PlayerPrefs.GetInt("buyedbullet") == 0 && PlayerPrefs.GetInt("totalCoins") >= 200) {
					PlayerPrefs.SetInt("buyedbullet", 1);
					PlayerPrefs.SetInt("totalCoins", PlayerPrefs.GetInt("totalCoins") - 200);
				}
				soundButton.Play();
			}
		}
	}
	/// <summary>
	/// Hides both pages and then shows the one for itemNum; the 400-coin buy button belongs to page
	/// 1 only, so page 2 hides it, and any other itemNum leaves both pages hidden.
	/// </summary>
	public virtual void changeItem () {
		item1Apache.gameObject.SetActiveRecursively(false);
		item2All.gameObject.SetActiveRecursively(false);
		if (itemNum == 1) {
			item1Apache.gameObject.SetActiveRecursively(true);
			buttonBuy.gameObject.SetActiveRecursively(true);
		}
		if (itemNum == 2) {
			item2All.gameObject.SetActiveRecursively(true);
			buttonBuy.gameObject.SetActiveRecursively(false);
		}
	}
	/// <summary>
	/// Rebuilds all stars from scratch: the 32 star objects are hidden first, so a page change
	/// never leaves stale stars, and only page 2 lights any of them again.
	/// </summary>
	public virtual void checkStars () {
		starSpeed1.active = false;
		starSpeed2.active = false;
		starSpeed3.active = false;
		starSpeed4.active = false;
		starSpeedOutline1.active = false;
		starSpeedOutline2.active = false;
		starSpeedOutline3.active = false;
		starSpeedOutline4.active = false;
		starHp1.active = false;
		starHp2.active = false;
		starHp3.active = false;
		starHp4.active = false;
		starHpOutline1.active = false;
		starHpOutline2.active = false;
		starHpOutline3.active = false;
		starHpOutline4.active = false;
		starLaser1.active = false;
		starLaser2.active = false;
		starLaser3.active = false;
		starLaser4.active = false;
		starLaserOutline1.active = false;
		starLaserOutline2.active = false;
		starLaserOutline3.active = false;
		starLaserOutline4.active = false;
		starBullet1.active = false;
		starBullet2.active = false;
		starBullet3.active = false;
		starBullet4.active = false;
		starBulletOutline1.active = false;
		starBulletOutline2.active = false;
		starBulletOutline3.active = false;
		starBulletOutline4.active = false;
		// For each track, level n shows filled stars 1 to n plus outline n+1; for example
		// buyedspeed 2 lights starSpeed1, starSpeed2 and starSpeedOutline3. Level 4 shows four
		// filled stars and no outline, and a saved value outside 0 to 4 leaves that track blank.
		if (itemNum == 2) {
			if (PlayerPrefs.GetInt("buyedspeed") == 0) {
				starSpeedOutline1.active = true;
			}
			if (PlayerPrefs.GetInt("buyedspeed") == 1) {
				starSpeed1.active = true;
				starSpeedOutline2.active = true;
			}
			if (PlayerPrefs.GetInt("buyedspeed") == 2) {
				starSpeed1.active = true;
				starSpeed2.active = true;
				starSpeedOutline3.active = true;
			}
			if (PlayerPrefs.GetInt("buyedspeed") == 3) {
				starSpeed1.active = true;
				starSpeed2.active = true;
				starSpeed3.active = true;
				starSpeedOutline4.active = true;
			}
			if (PlayerPrefs.GetInt("buyedspeed") == 4) {
				starSpeed1.active = true;
				starSpeed2.active = true;
				starSpeed3.active = true;
				starSpeed4.active = true;
			}
			// Health track, laid out the same way as speed.
			if (PlayerPrefs.GetInt("buyedhp") == 0) {
				starHpOutline1.active = true;
			}
			if (PlayerPrefs.GetInt("buyedhp") == 1) {
				starHp1.active = true;
				starHpOutline2.active = true;
			}
			if (PlayerPrefs.GetInt("buyedhp") == 2) {
				starHp1.active = true;
				starHp2.active = true;
				starHpOutline3.active = true;
			}
			if (PlayerPrefs.GetInt("buyedhp") == 3) {
				starHp1.active = true;
				starHp2.active = true;
				starHp3.active = true;
				starHpOutline4.active = true;
			}
			if (PlayerPrefs.GetInt("buyedhp") == 4) {
				starHp1.active = true;
				starHp2.active = true;
				starHp3.active = true;
				starHp4.active = true;
			}
			// Laser track, same layout.
			if (PlayerPrefs.GetInt("buyedlaser") == 0) {
				starLaserOutline1.active = true;
			}
			if (PlayerPrefs.GetInt("buyedlaser") == 1) {
				starLaser1.active = true;
				starLaserOutline2.active = true;
			}
			if (PlayerPrefs.GetInt("buyedlaser") == 2) {
				starLaser1.active = true;
				starLaser2.active = true;
				starLaserOutline3.active = true;
			}
			if (PlayerPrefs.GetInt("buyedlaser") == 3) {
				starLaser1.active = true;
				starLaser2.active = true;
				starLaser3.active = true;
				starLaserOutline4.active = true;
			}
			if (PlayerPrefs.GetInt("buyedlaser") == 4) {
				starLaser1.active = true;
				starLaser2.active = true;
				starLaser3.active = true;
				starLaser4.active = true;
			}
			// Bullet track, same layout.
			if (PlayerPrefs.GetInt("buyedbullet") == 0) {
				starBulletOutline1.active = true;
			}
			if (PlayerPrefs.GetInt("buyedbullet") == 1) {
				starBullet1.active = true;
				starBulletOutline2.active = true;
			}
			if (PlayerPrefs.GetInt("buyedbullet") == 2) {
				starBullet1.active = true;
				starBullet2.active = true;
				starBulletOutline3.active = true;
			}
			if (PlayerPrefs.GetInt("buyedbullet") == 3) {
				starBullet1.active = true;
				starBullet2.active = true;
				starBullet3.active = true;
				starBulletOutline4.active = true;
			}
			if (PlayerPrefs.GetInt("buyedbullet") == 4) {
				starBullet1.active = true;
				starBullet2.active = true;
				starBullet3.active = true;
				starBullet4.active = true;
			}
		}
	}
}
