/*
 * On every enable, asks ServerDataManager, looked up once in Awake, to run its restore button
 * check.
 */
using UnityEngine;

public class ServerContentPop : MonoBehaviour {


	ServerDataManager serverDataManagerScript;



	// Use this for initialization
	void Awake () {
		serverDataManagerScript = GameObject.Find ("ServerDataManager").GetComponent<ServerDataManager> ();
	}

	void OnEnable()
	{
		serverDataManagerScript.RestoreButtonCheck ();
	}


}
