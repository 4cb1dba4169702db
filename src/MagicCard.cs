/*
 * One dealt card: its pair id, its object with the front, back and face image under it, whether
 * it should be face-down (flip), whether its pair has been found (removed), and t, the turn
 * animation from 0 (face-up) to 1 (face-down).
 */
using UnityEngine;

public class MagicCard
{
    public int id;
    public GameObject obj;
    public GameObject front;
    public GameObject back;
    public GameObject img;
    public bool flip;
    public bool removed;
    public float t;
}
