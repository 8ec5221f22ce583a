/*
 * Shows the match winner on the result scene and returns to the main menu on the first fire press.
 * GameManager raises DISPLAY_RESULT after the scene loads, and Init turns it into the spy or cops
 * sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ResultMediator : MonoBehaviour
{
    public class ResultArgs : EventArgs
    {
        public bool spyWin;
        public GameObject gm;

        public ResultArgs(bool spyWin, GameObject gm)
        {
            this.spyWin = spyWin;
            this.gm = gm;
        }
    }

    [SerializeField]
    private Image imageresult;
    [SerializeField]
    private Sprite spy;
    [SerializeField]
    private Sprite cops;

    public void Awake()
    {
        EventManager.Subscribe(EventsID.DISPLAY_RESULT, Init);
        EventManager.Subscribe(EventsID.FIRE, End);

    }
    /// <summary>
    /// A fire press from any player ends the screen, and both subscriptions are removed here before
    /// the menu loads.
    /// </summary>
    public void End(EventArgs args)
    {
        EventManager.Fire(EventsID.SWITCH_MENU, null);
        EventManager.Unsubscribe(EventsID.FIRE, End);
        EventManager.Unsubscribe(EventsID.DISPLAY_RESULT, Init);
        SceneManager.LoadScene(ScenesID.MENU);
    }

    public void Init(EventArgs args)
    {
        ResultArgs resultArgs = args as ResultArgs;

        imageresult.sprite = resultArgs.spyWin ? spy : cops;
    }

}
