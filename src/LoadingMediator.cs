/*
 * Loads the main menu scene as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingMediator : MonoBehaviour {
    

	void Start ()
    {
        SceneManager.LoadScene(ScenesID.MENU);
    }
}
