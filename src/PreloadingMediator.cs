/*
 * Keeps the map alive across scenes, names the GameManager instance, then loads the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloadingMediator : MonoBehaviour {
    [SerializeField]
    private GameObject map;

	void Start () {
        DontDestroyOnLoad(map);
        GameManager.Instance.name = "GameManager";
        SceneManager.LoadScene(ScenesID.LOADING);
    }
}
