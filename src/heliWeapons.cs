/*
 * Fires three weapons from the left mouse button: the M230 cannon, Hydra rockets and Hellfire
 * missiles. F cycles the selection cannon, Hydra, Hellfire, cannon. Fire() clears a weapon's ready
 * flag and stores a time; Update sets the flag again once Time.time reaches it, giving each weapon
 * a fixed firing interval. Hellfires are not spawned but taken from preplaced pod objects,
 * alternating sides, and handed the target held by EnemyTarget.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeliWeapons : MonoBehaviour {

	// particle effects
	private float particleStartTime;

	// targetting system script                       
	public EnemyTarget targetting;

	// m230 cannon settings
	//object
	public GameObject m230EBullet;
	public GameObject m230EFirePoint;
	public AudioClip m230ESound;

	//ammo
	public float m230EAmmo = 1200;

	//fire limit
	private bool m230Ready = true;
	private float m230Delay;

	//hellfire settings
	public GameObject hellFireMissile;
	public AudioClip hellFireSound;
	private float hellFireDelay;
	public float hellFireAmmo = 8;

	public List<GameObject> hellFirePodLeft = new List<GameObject>();
	public List<GameObject> hellFirePodRight = new List<GameObject>();

	private GameObject hellFireSelected;

	private bool hellFireReady = true;
	private bool hellFireLeft = true;

	//hydra settings
	public GameObject hydraMissile;
	public GameObject[] hydraFirePoints;
	public GameObject[] hydraBackPoints;
	public AudioClip hydraSound;

	private float hydraDelay;

	public float hydraAmmo = 32;
	private bool hydraReady;
	private int hydraSelPoint;
	/// <summary>
	/// Hydra is the starting weapon, matching weaponName; ChangeWeapon keeps the three Sel flags so
	/// only one is true.
	/// </summary>
	private bool hydraSel = true;

	//change weapon settings

	private bool hellFireSel;
	private bool m230Sel;

	//weapon gui
	private string weaponName = "Hydra Missiles";
	public GUISkin skin;

	private GameObject clone;
	private ParticleEmitter particle;
	private float particleTimer;

	//sfx
	private AudioSource audioSource;

	void Update () {
		
		if (Input.GetKeyDown(KeyCode.F)){
		
			ChangeWeapon();
		
		}

		// fire weapon when left mouse button is pressed
		if (Input.GetKey(KeyCode.Mouse0)){
			 // The button is held, not pressed: Fire runs every frame while it is down, and the
			 // ready flags limit the rate.
			 Fire();
		}
		
		//fire limiits

		if (Time.time >= m230Delay){
		
			m230Ready = true;

		}
		if (Time.time >= hydraDelay) {
		
			hydraReady = true;

		}
		if (Time.time >= hellFireDelay){
		
			hellFireReady = true;

		}	
		
		// Only the emitter last stored in particle is switched off. The null check covers the time
		// before any cannon or Hydra shot.
		if (Time.time >= particleTimer && particle != null){
		
			particle.emit = false;

		}
	}

	void OnGUI () {
	// gui
		GUI.skin = skin;
		
		//draw weapon name
		GUI.Label(new Rect(Screen.width - 250 , 50, 200, 20), weaponName);
		
		//draw ammo count
		if (m230Sel){
			GUI.Label(new Rect(Screen.width - 250 , 70, 200, 20), m230EAmmo.ToString("0"));
		}else if (hydraSel){
			GUI.Label(new Rect(Screen.width - 250 , 70, 200, 20), hydraAmmo.ToString("0"));
		}else {
			GUI.Label(new Rect(Screen.width - 250 , 70, 200, 20), hellFireAmmo.ToString("0"));
		}
		
	}

	void Fire() {

		//m230 cannon
		if (m230Sel && m230Ready && m230EAmmo > 0){
			
			m230Ready = false;
			
			// 0.096 seconds between rounds allows at most about 10.4 rounds a second, or 625 a
			// minute.
			m230Delay = Time.time + .096f;
			clone = (GameObject)Instantiate(m230EBullet, m230EFirePoint.transform.position, m230EFirePoint.transform.rotation);
		    clone.rigidbody.AddForce(clone.transform.up * 805);
			
			particle = m230EFirePoint.GetComponentInChildren<ParticleEmitter>();
			
			particle.emit = true;
			particleTimer = Time.time + .1f; 
			
			audioSource = m230EFirePoint.GetComponentInChildren<AudioSource>();
		
			audioSource.PlayOneShot(m230ESound);	

			m230EAmmo--;
				
		// hydra missiles
			
		}else if (hydraSel && hydraReady && hydraAmmo > 0){

			hydraReady = false;
			
			hydraDelay = Time.time + .15f;
			
			// Random.Range with int bounds excludes the upper bound, so the index fits
			// hydraFirePoints. hydraBackPoints is indexed the same way and needs at least as many
			// entries.
			hydraSelPoint = Random.Range(0,hydraFirePoints.Length);
			
			clone = (GameObject)Instantiate(hydraMissile, hydraFirePoints[hydraSelPoint].transform.position, hydraFirePoints[hydraSelPoint].transform.rotation);
			
			// The rocket gets a light Rigidbody without gravity and a single push along its up
			// axis.
			clone.AddComponent<Rigidbody>();
			
			clone.rigidbody.mass = .5f;

			clone.rigidbody.useGravity=false;

			clone.rigidbody.AddForce(clone.transform.up * 739);
			
			particle = clone.GetComponentInChildren<ParticleEmitter>();
			particle.emit = true;
			
			particle = hydraBackPoints[hydraSelPoint].GetComponentInChildren<ParticleEmitter>();
			particle.emit = true;
			
			particleTimer = Time.time + .1f; 
			
			audioSource = clone.GetComponentInChildren<AudioSource>();

			audioSource.PlayOneShot(hydraSound);		

			
			hydraAmmo--;
			
		// hellfire missiles
		}else if (hellFireSel && hellFireReady && hellFireAmmo > 0){
		
			hellFireReady = false;
		
			hellFireDelay = Time.time + 2;
		
			// Each shot takes the last missile in one pod's list and removes it, then switches
			// sides. With 8 ammo, each pod list must hold 4 missiles.
			if (hellFireLeft){
			
				hellFireSelected = hellFirePodLeft[hellFirePodLeft.Count - 1];

	                    hellFirePodLeft.RemoveAt(hellFirePodLeft.Count - 1);
	                  
	                   Debug.Log(hellFirePodLeft.Count);
			}else{

				hellFireSelected = hellFirePodRight[hellFirePodRight.Count - 1];
	                    hellFirePodRight.RemoveAt(hellFirePodRight.Count - 1);
	                   
	                  Debug.Log(hellFirePodRight.Count);

		}

			ParticleEmitter hellFireEmitter = hellFireSelected.GetComponentInChildren<ParticleEmitter>();
				
			hellFireEmitter.emit = true;
			
			audioSource = hellFireSelected.GetComponentInChildren<AudioSource>();
			audioSource.PlayOneShot(hellFireSound);

			Hellfire hellFireRef = hellFireSelected.GetComponent<Hellfire>();

			// The missile gets whatever EnemyTarget holds at the moment of firing. A null target
			// makes it fly straight.
			hellFireRef.SetTarget(targetting.GetTarget());

			hellFireLeft = !hellFireLeft;

			hellFireAmmo --;
			
		}
		
	}


	void ChangeWeapon(){
		if (m230Sel){
			hydraSel = true;
			
			m230Sel = false;
			
			weaponName = "Hydra Missiles";
			
		}else if (hydraSel){
			hydraSel = false;
			
			hellFireSel = true;
		
			weaponName = "HellFire Missiles";
		}else {
				
			hellFireSel = false;
			
			m230Sel = true;
		
			weaponName = "M230 Cannon";
		}
	}
}
