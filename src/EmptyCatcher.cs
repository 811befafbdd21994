/*
 * Trigger that takes blocks no catcher caught: scoring blocks break the streak, and every block is
 * disabled, faded and sped up.
 */
using UnityEngine;

public class EmptyCatcher : MonoBehaviour {

	void OnTriggerEnter(Collider other) 
	{
		if (other.GetComponent<Block>().points != 0)
		{
			MasterAudio.PlaySound("slido_tones_wrong");
			PlayerGame.streak = 0;
		}
		other.collider.enabled = false;
		other.renderer.enabled = false;
		other.GetComponent<Block>().ExeuteFade();
		other.rigidbody.velocity = other.rigidbody.velocity * 6;
	}
}
