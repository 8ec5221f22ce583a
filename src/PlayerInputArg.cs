/*
 * EventArgs naming the Player an input event came from.
 */
using UnityEngine;

public class PlayerInputArg : EventArgs
{
    public PlayerInputArg(Player player)
    {
        this.Player = player;
    }

    public Player Player { get; private set; }
}
