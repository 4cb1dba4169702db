/*
 * Plays the engine's part: builds the scene that CardsScene looks up, runs frames at 1/60 s and
 * presses the mouse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Builds a fresh scene for this difficulty with this many face templates; the first frame
    /// runs CardsScene.Start.
    /// </summary>
    public static CardsScene Build(int difficulty, int templates = 8)
    {
        Engine.Clear();
        var camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.pixelWidth = 1920;
        camera.pixelHeight = 1080;
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Camera.main = camera;
        var canvas = new GameObject("Canvas");
        var gui = new GameObject("HOInterface").AddComponent<HOInterface>();
        gui.scoreText = Child(canvas, "score").AddComponent<Text>();
        gui.bonusText = Child(canvas, "bonus").AddComponent<Text>();
        var fx = new GameObject("FX");
        foreach (var name in new[] { "coin", "star", "hint", "Found" })
        {
            Child(fx, name);
        }
        new GameObject("Player").AddComponent<Player>().difficulty = difficulty;
        new GameObject("Win").AddComponent<Win>();
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        foreach (var name in new[] { "card", "card_wrong", "found" })
        {
            audio.clips.Add(new AudioClip { name = name });
        }
        var scene = Child(new GameObject("board"), "CardsScene");
        Sprite(scene, "back", 2f, 3f);
        Sprite(scene, "front", 2f, 3f);
        for (int i = 1; i <= templates; ++i)
        {
            Sprite(scene, "card_" + i, 1.6f, 1.6f);
        }
        Sprite(scene, "bg_2732", 27.32f, 20.48f);
        var cards = scene.AddComponent<CardsScene>();
        cards.cardsLeft = Child(canvas, "cardsLeft").AddComponent<Text>();
        Engine.Frame(1f / 60f);
        return cards;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static void Sprite(GameObject parent, string name, float width, float height)
    {
        Child(parent, name).AddComponent<SpriteRenderer>().size = new Vector2(width, height);
    }

    /// <summary>
    /// Runs frames of 1/60 s for this many seconds.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 60f); ++i)
        {
            Engine.Frame(1f / 60f);
        }
    }

    /// <summary>
    /// Presses the mouse at this screen position for one frame, then releases it for one.
    /// </summary>
    public static void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.mouseButton = true;
        Run(1f / 60f);
        Input.mouseButton = false;
        Run(1f / 60f);
    }

    /// <summary>
    /// Presses the mouse on the centre of this card.
    /// </summary>
    public static void Click(MagicCard card)
    {
        var p = ScreenPosition(card);
        Click(p.x, p.y);
    }

    /// <summary>
    /// Where the centre of this card is on the screen.
    /// </summary>
    public static Vector3 ScreenPosition(MagicCard card)
    {
        return Camera.main.WorldToScreenPoint(card.obj.transform.position);
    }

    /// <summary>
    /// The live cards, in the order they were dealt.
    /// </summary>
    public static List<MagicCard> Cards()
    {
        var list = new List<MagicCard>();
        var container = GameObject.Find("board/cards").transform;
        for (int i = 0; i < container.childCount; ++i)
        {
            list.Add(CardsScene.instance.FindCard(container.GetChild(i).gameObject));
        }
        return list;
    }

    /// <summary>
    /// The names of the sounds played since the scene was built.
    /// </summary>
    public static List<string> Sounds()
    {
        return AudioManager.instance.gameObject.GetComponent<AudioSource>().played.ConvertAll(c => c.name);
    }
}
