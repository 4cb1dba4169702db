/*
 * The in-game interface: the score and the bonus that shows where it was earned.
 */
using UnityEngine;
using UnityEngine.UI;

public class HOInterface : MonoBehaviour
{
    public static HOInterface gui;
    public Text scoreText;
    public Text bonusText;
    public int score;

    private void Awake()
    {
        gui = this;
    }

    /// <summary>
    /// Adds amount to the score and shows it at screenPos.
    /// </summary>
    public void AddBonus(Vector3 screenPos, int amount)
    {
        score += amount;
        scoreText.text = "" + score;
        bonusText.text = "+" + amount;
        bonusText.transform.position = screenPos;
    }
}
