/*
 * Opens the package popup when this object's collider is clicked, unless NavigationManager reports
 * that a popup is already open.
 */
using UnityEngine;
using DG.Tweening;

public class PackageLauncher : MonoBehaviour {

	private NavigationManager navigationManagerScript;
	private PvpLauncher pvpLauncherScript;

	void Awake () {
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		pvpLauncherScript = GameObject.Find("PvpLauncher").GetComponent<PvpLauncher>();
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unity calls OnMouseDown only for objects that have a Collider.
	/// </summary>
	void OnMouseDown () {

		if(!navigationManagerScript.checkPopupOpened){
			navigationManagerScript.PackagePopOpen();
		}
			

	}



}
