/*
 * Treats a fish that enters only by telling it EnterWaste. For every other collider it plays the
 * hazard sound. A ninja also gets a splash and takes damage, and an enemy is hurt with zero.
 */
using UnityEngine;

public class ToxicWaste : Spikes {
	
	protected override void OnTriggerEnter2D(Collider2D other) {
		
		Fish fish = other.GetComponent<Fish>();
		if(fish){
			fish.EnterWaste();
			return;
		}
		if(other.GetComponent<Ninja>()){
			SplashParticles.Splash(other.transform.position, Quaternion.identity);
		}
		
		SoundManager.PlayParentedSound(sound, gameObject);
		
		
		Ninja ninja = other.GetComponent<Ninja>();
		
		if(ninja){
			ninja.TakeDamage(transform,true);
			return;
		}
		
		
		Enemy enemy = other.GetComponent<Enemy>();
		if(enemy){
			enemy.Hurt(0,false, false);
		}
	}
	
}
