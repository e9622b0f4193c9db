/*
 * Makes a tank turn toward the player and fire while the player is within attackDist. While in
 * range it shows damageGo and drains the static PlayerProperties.playerHealth. The
 * "tankbloodtexture" preference works as a shared switch: while it is 1, attacks stop, and
 * tankblood sets it back to 0 five seconds later. BulletFire allows one shot per fireRate, and
 * after every fifteenth shot firing stops for up to three seconds. Nothing attacks while
 * SPlayerRotation.isPause is set.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MiniTankAI : MonoBehaviour {

	public Transform bullet;
	public Transform bulletPosition;
	public AudioClip enemyAudio;
	private float nextFire;
	private float fireRate = 0.5f;
	private float bulletSpeed = 70f;
	public float attackDist;
	public Transform playerForDist;
	public GameObject damageGo;
	private int stopMiniTankFireing , countBullets;
	private bool  isMachineFire;
	[NonSerialized]
	public static bool rott;

	public PlayerRotation SPlayerRotation;
	public PlayerProperties playerObject;

 

	// Update is called once per frame
	public	virtual void Update () 
	{
		// While the flag is 1, one reset is scheduled five seconds later. The attack
		// branch below is skipped until the flag is cleared.
		if(PlayerPrefs.GetInt("tankbloodtexture")==1 && !IsInvoking("tankblood"))
			Invoke("tankblood",5);
		if(!(SPlayerRotation.isPause)) 
		{
			if((Vector3.Distance(playerForDist.position,transform.position) < attackDist) && (PlayerProperties.playerHealth >0) && PlayerPrefs.GetInt("tankbloodtexture")!=1)
			{
				damageGo.SetActive(true);
				// The drain is applied per frame, not per second: at 60 fps it removes 150 health
				// each second.
				PlayerProperties.playerHealth -=2.5f;

				Vector3 playerPosition = GameObject.Find("Player").transform.position;
				// Only the yaw is taken from the slerp. Pitch is fixed at 270 and roll at 0 so the
				// model stays upright.
				Vector3 targetRotation=Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(transform.position-playerPosition), 2* Time.deltaTime).eulerAngles;
							targetRotation.x=270;
							targetRotation.z=0;
				transform.rotation=Quaternion.Euler(targetRotation);
				if(!(Time.time <=stopMiniTankFireing))
					Invoke("BulletFire",0);
			}
			else
			{
				damageGo.SetActive(false);
			}
			
		}
		else
		{
			damageGo.SetActive(false);
		}
	}

	public	virtual void tankblood()
	{
		PlayerPrefs.SetInt("tankbloodtexture",0);
		damageGo.SetActive(false);
	}
	public	virtual void BulletFire()
	{
		if(Time.time <=nextFire)
			return;

		audio.Play();
		rott=true;
		isMachineFire = true;
		Transform bulletInstance = Instantiate(bullet,bulletPosition.position,bulletPosition.rotation) as Transform;
		// Bullets travel along the tank's local Y axis at 170 units per second and are destroyed
		// after 2.5 seconds.
		bulletInstance.rigidbody.velocity = transform.TransformDirection(new Vector3(0,bulletSpeed+100,0));
		Physics.IgnoreCollision(bulletInstance.collider,collider);
		Destroy(bulletInstance.gameObject,2.5f);
		nextFire = Time.time + fireRate;
		countBullets++;
		if(countBullets >14)
		{
			countBullets =0;
			// The resume time is truncated to an int: at Time.time 12.7 it becomes 15, so the
			// pause lasts 2.3 to 3 seconds.
			stopMiniTankFireing =(int)(3 + Time.time);
			isMachineFire = false;
		}
	}





}
