/*
 * The win window, hidden until the round is won.
 */
using UnityEngine;

public class Win : MonoBehaviour
{
    public static Win wnd;

    private void Awake()
    {
        wnd = this;
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
