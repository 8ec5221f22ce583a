/*
 * Creates one InputController per player at startup and maps each Player value to it, choosing
 * input sources by how many joysticks are connected. With no joystick both players share the
 * keyboard. With one joystick Player2 takes it. With two or more, each player up to nbPlayer gets
 * a joystick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputManager : Singleton<InputManager>
{
    [SerializeField]
    private int nbPlayer = 2;

    public IDictionary<Player, InputController> ControllerDictionary { get; private set; }


    void Start ()
    {
        Instance.name = "INPUT MANAGER";
        ControllerDictionary = new Dictionary<Player, InputController>();
        // Each controller is an Instantiate clone of this template, so every player gets a
        // separate InputController component.
        var prefab = new GameObject();
        prefab.AddComponent<InputController>();
        InputController input;
        var nbJoystick = Input.GetJoystickNames().Length;

        if (nbJoystick == 0)
        {//Two player mode - keyboard
            input = Instantiate(prefab).GetComponent<InputController>();
            input.Init(new Keyboard1(), Player.Player1);
            ControllerDictionary.Add(Player.Player1, input);
            input = Instantiate(prefab).GetComponent<InputController>();
            input.Init(new Keyboard2(), Player.Player2);
            ControllerDictionary.Add(Player.Player2, input);
        }
        else if (nbJoystick == 1)
        {//Two player mode - keyboard/joystick
            input = Instantiate(prefab).GetComponent<InputController>();
            input.Init(new Keyboard1(), Player.Player1);
            ControllerDictionary.Add(Player.Player1, input);
            input = Instantiate(prefab).GetComponent<InputController>();
            input.Init(new InputJoystick1(), Player.Player2);
            ControllerDictionary.Add(Player.Player2, input);
        }
        else if (nbJoystick > 1)
        {
            // The dictionary key comes from casting the counter i, while the case picks the
            // joystick and the Player passed to Init. With nbPlayer 2 the loop runs for i = 1 and
            // 2.
            for (int i = 1; i <= nbPlayer; ++i)
            {
                input = Instantiate(prefab).GetComponent<InputController>();
                switch (i)
                {
                    case 1:
                        input.Init(new InputJoystick1(), Player.Player1);
                        break;
                    case 2:
                        input.Init(new InputJoystick2(), Player.Player2);
                        break;
                    case 3:
                        input.Init(new InputJoystick3(), Player.Player3);
                        break;
                    case 4:
                        input.Init(new InputJoystick4(), Player.Player4);
                        break;
                    default:
                        break;
                }
                ControllerDictionary.Add((Player)i, input);
            }
        }
    }
}
