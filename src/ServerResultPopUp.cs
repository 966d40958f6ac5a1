/*
 * Closes a server result popup on its own three seconds after each enable. When
 * NavigationManager's resultPopType is "restore" it quits the application; otherwise it asks
 * NavigationManager to close the save popup.
 */
using UnityEngine;

public class ServerResultPopUp : MonoBehaviour
{
    NavigationManager navigationManagerScript;

    void Awake()
    {
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
    }

    void OnEnable()
    {
        if(navigationManagerScript.resultPopType == "restore")
        {
            Invoke("GameQuit", 3f);
        }
        else
        {
            Invoke("ResultPopClose", 3f);
        }
    }

    void ResultPopClose()
    {
        navigationManagerScript.SuccessSavePopClose();
    }

    void GameQuit()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
