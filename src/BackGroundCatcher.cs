using UnityEngine;

public class BackGroundCatcher : MonoBehaviour {

	bool shieldActive;

	public Catcher myCatcher;
	public int colorOfCatcher = 1;
	int multiplier = 1;

	public int liveOfCatcher = 3;
	int tempLive = 3;
	public float speed = 1f;

	void Update(){
		// Heights step by 0.2 per life: 3→0.24, 2→0.04, 1→-0.16, 0→-0.36. tempLive holds the count
		// last settled at, or the one below a regained life, so movement continues each frame until
		// they match.
		if (tempLive != liveOfCatcher) {
			switch (liveOfCatcher){
			case 3:
				MoveObjectUp(0.24f, 0.5f);
				break;
			case 2:
				if (tempLive == 1) {
					MoveObjectUp(0.04f, 0.5f);
				} else {
					MoveObjectDown(0.04f, speed);
				}
				
				break;
			case 1:
				MoveObjectDown(-0.16f, speed);
				break;
			case 0:
				MoveObjectDown(-0.36f, speed);
				break;
			}
		}
	}

	void decraseLiveAfterTime(){
		liveOfCatcher--;
	}

	void increseLiveAfterTime(){
		liveOfCatcher++;
		// Moves up from the count below even if the last loss has not settled yet.
		tempLive = liveOfCatcher - 1;
	}

	public void ResetBackgroundCatcher(){
		liveOfCatcher = 3;
		// Matching tempLive to liveOfCatcher stops Update from animating, so the position is
		// snapped here instead.
		tempLive = 3;
		multiplier = 1;
		transform.localPosition = new Vector3 (transform.localPosition.x, 0.24f, 0);
	}

	void OnTriggerEnter(Collider other){
		if (_GameManager.gameMode == GameMode.MELODY) {
			myCatcher.CollisionManager (other);
		}
	}

	void MoveObjectDown(float destinationY, float speed){
		if (transform.localPosition.y > destinationY){
			speed *= -1;
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + speed * Time.deltaTime, 0);
		} else {
			transform.localPosition = new Vector3 (transform.localPosition.x, destinationY, 0);
			tempLive = liveOfCatcher;
			// Settling at zero lives ends the game.
			if (tempLive == 0) {
				_GameManager.gameEnded = true;
			}
		}
	}

	void MoveObjectUp(float destinationY, float speed){
		if (transform.localPosition.y < destinationY){
			speed *= -1;
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - speed * Time.deltaTime, 0);
		} else {
			transform.localPosition = new Vector3 (transform.localPosition.x, destinationY, 0);
			_GameManager.startGame = true;
			tempLive = liveOfCatcher;
		}
	}
}
