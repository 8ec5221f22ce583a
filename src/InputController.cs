/*
 * Turns one IInput's Unity axes and buttons into EventManager events tagged with a PlayerInputArg
 * for its player. Init must be called first, since Update does nothing until then, and Init also
 * keeps the GameObject across scene loads. Each frame it checks pause, both axes, fire and cancel,
 * and fires an event only on the frame a button goes down or an axis first reaches full
 * deflection.
 */
using UnityEngine;

public class InputController : MonoBehaviour
{
    private IInput input;

    private PlayerInputArg playerInputArg;

    private float currentXAxis;
    private float currentYAxis;

    /// <summary>
    /// Set while an axis is held at ±1 and cleared when it leaves, so each push fires one GO_*
    /// event rather than one per frame.
    /// </summary>
    private bool xAxisActivated;
    private bool yAxisActivated;

    private bool isInit;

    public void Init(IInput input, Player player)
    {
        this.input = input;
        // Stores the player on the IInput object too; the single PlayerInputArg built from it is
        // reused for every event this controller fires.
        input.Player = player;
        xAxisActivated = false;
        yAxisActivated = false;

        playerInputArg = new PlayerInputArg(input.Player);

        this.currentXAxis = 0;
        this.currentYAxis = 0;

        GameObject.DontDestroyOnLoad(this.gameObject);
        this.isInit = true;
    }

    void Update()
    {
        if (isInit)
        {
            // All five checks run every frame, so one frame can fire several events, pause first.
            VerifyPauseButton();
            VerifiyXAxis();
            VerifiyYAxis();

            VerifyFireButton();
            VerifyCancelButton();
        }
    }

    private void VerifyPauseButton()
    {
        if (Input.GetButtonDown(this.input.PauseInput))
        {
            EventManager.Fire(EventsID.PAUSE, this.playerInputArg);
        }
    }

    private void VerifyFireButton()
    {
        if (Input.GetButtonDown(this.input.FireInput))
        {
            EventManager.Fire(EventsID.FIRE, this.playerInputArg);
        }
    }

    private void VerifyCancelButton()
    {
        if (Input.GetButtonDown(this.input.CancelInput))
        {
            EventManager.Fire(EventsID.CANCEL, this.playerInputArg);
        }
    }

    private void VerifiyXAxis()
    {
        this.currentXAxis = Input.GetAxis(this.input.HorizontalInput);
        // Only exactly ±1 counts. A partial tilt, or a value still ramping under the axis
        // sensitivity, counts as released: readings 0.4, 1, 1 fire GO_RIGHT once, on the second
        // frame.
        if (this.currentXAxis == 1 || this.currentXAxis == -1)
        {
            if (!xAxisActivated)
            {
                xAxisActivated = true;
                if (this.currentXAxis < 0)
                {
                    EventManager.Fire(EventsID.GO_LEFT, this.playerInputArg);
                    
                }
                else
                {
                    EventManager.Fire(EventsID.GO_RIGHT, this.playerInputArg);
                }
            }
        }
        else
        {
            xAxisActivated = false;
        }
    }

    private void VerifiyYAxis()
    {
        this.currentYAxis = Input.GetAxis(this.input.VerticalInput);
        if (this.currentYAxis == 1 || this.currentYAxis == -1)
        {
            if (!yAxisActivated)
            {
                yAxisActivated = true;
                // Negative vertical values mean up here, so the vertical axes must be set up with
                // that sign for GO_UP to match the stick.
                if (this.currentYAxis < 0)
                {
                    EventManager.Fire(EventsID.GO_UP, this.playerInputArg);
                }
                else
                {
                    EventManager.Fire(EventsID.GO_DOWN, this.playerInputArg);
                }
            }
        }
        else
        {
            yAxisActivated = false;
        }
    }
}
