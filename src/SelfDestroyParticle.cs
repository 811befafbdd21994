/*
 * Destroys its GameObject once its ParticleSystem's duration has passed after enabling.
 */
using UnityEngine;

public class SelfDestroyParticle : MonoBehaviour {
	
	void OnEnable(){	
		Destroy(this.gameObject,this.gameObject.GetComponent<ParticleSystem>().duration);
	}
}
