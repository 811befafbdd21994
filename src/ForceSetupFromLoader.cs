using UnityEngine;

public class ForceSetupFromLoader : MonoBehaviour {

    // Use this for initialization
    void Awake()
    {
        // Sends the player to the Loader scene whenever Init has not run yet.
        if (!Init.initiation) { Application.LoadLevel("Loader"); }
    }
}
