/*
 * On its first collision, spawns the explosion prefab at this object's position. It attaches a
 * looping sound with a 150 to 500 distance falloff and sets the explosion's particle sizes to 5 to
 * 6, then destroys the projectile.
 */
using UnityEngine;

public class projectiles : MonoBehaviour {

	public GameObject explosion;
	public AudioClip explosionSound;

	void OnCollisionEnter(Collision collision) {
		
		GameObject clone = (GameObject)Instantiate(explosion, gameObject.transform.position, gameObject.transform.rotation);
		
		AudioSource audioSource = clone.AddComponent<AudioSource>();

		// Play a sound at start up

		audioSource.audio.clip = explosionSound;
		audioSource.audio.loop = true;
		audioSource.audio.Play ();
		audioSource.audio.minDistance = 150;
		audioSource.audio.maxDistance = 500;
		
		ParticleEmitter particle = clone.GetComponentInChildren<ParticleEmitter>();
		
		particle.minSize = 5;
		
		particle.maxSize = 6;
		
	Destroy(gameObject);
	}
}
