/*
 * The player: the difficulty that sets how many pairs are dealt, whether the game is paused, and
 * the level being played.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player player;
    public int difficulty;
    public bool pause;
    public string level;

    private void Awake()
    {
        player = this;
    }

    /// <summary>
    /// Starts the named level for the player.
    /// </summary>
    public void NewLevel(string name)
    {
        level = name;
    }
}
