/*
 * Runs a pairs-matching round. Start fits the camera to the background, deals pairs of card
 * objects on a centred grid and shuffles their positions. Update animates each card and handles
 * clicks. All game state lives in the cards list of MagicCard records and in firstFlip and
 * autoFlip; autoFlip is a countdown that blocks clicks while positive and turns every card
 * face-down when it runs out. A card's flip flag says whether it should be face-down, and its t
 * value animates toward that, so clicks and hints only change flags. Matched pairs are marked
 * removed, slide to the centre and are destroyed by RemoveCard, which shows the win window once
 * the list is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardsScene : MonoBehaviour {
    public static CardsScene instance;
    public Text cardsLeft;
    GameObject front;
    GameObject back;
    GameObject container;
    /// <summary>
    /// Face templates; a card's pair id is an index into this list.
    /// </summary>
    List<GameObject> img;
    bool postInit;
    Vector3 touchPosWorld;
    Camera cam;
    bool touchStarted;
    GameObject found;
    GameObject hint;
    GameObject coin;
    GameObject exp;
    GameObject canvas;
    float lastClickTime;
    Vector3 touchStartCameraPos;
    /// <summary>
    /// Seconds left in a timed reveal. While above zero, clicks are ignored; when it runs out,
    /// every card is turned face-down and any half-made pick is dropped.
    /// </summary>
    float autoFlip;
    /// <summary>
    /// The first card of the current pick, or null when no card has been picked yet.
    /// </summary>
    MagicCard firstFlip;
    private int defaultCount;
    /// <summary>
    /// Every live card; RemoveCard takes cards out, so its count halved is the number of pairs
    /// left.
    /// </summary>
    private List<MagicCard> cards;
    private void Start()
    {
        instance = this;
        firstFlip = null;
        cards = new List<MagicCard>();
        container = new GameObject();
        container.name = "cards";
        container.transform.SetParent(transform.parent);
        canvas = GameObject.Find("Canvas");
        UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
        coin = GameObject.Find("FX/coin");
        coin.gameObject.SetActive(false);
        exp = GameObject.Find("FX/star");
        exp.gameObject.SetActive(false);
        hint = GameObject.Find("FX/hint");
        hint.SetActive(false);
        found = GameObject.Find("FX/Found");
        found.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        found.SetActive(false);
        back = transform.Find("back").gameObject;
        back.gameObject.SetActive(false);
        front = transform.Find("front").gameObject;
        front.gameObject.SetActive(false);
        img = new List<GameObject>();
        // Collects the templates card_1, card_2, ... in order and stops at the first gap, so each
        // template's list index is the pair id that AddCardAt uses.
        for (int i = 1; i < 50; ++i)
        {
            var t = transform.Find("card_" + i);
            if (t != null)
            {
                img.Add(t.gameObject);
                t.gameObject.SetActive(false);
            }
            else
            {
                break;
            }
        }
        cam = Camera.main;
        var bg = transform.Find("bg_2732").gameObject;
        var bounds = bg.GetComponent<SpriteRenderer>().bounds;
        var mean = (bounds.max - bounds.min) * 0.5f + bounds.min;
        mean.z = cam.transform.position.z;
        // Set to 8 first so the screen corners read below are in that zoom; the size set
        // afterwards does not change these clamped x bounds.
        cam.orthographicSize = 8f;
        var camMin = cam.ScreenToWorldPoint(new Vector3(0, 0));
        var camMax = cam.ScreenToWorldPoint(new Vector3(cam.pixelWidth, cam.pixelHeight));
        var minX = camMin.x;
        if (bounds.min.x > minX)
        {
            minX = bounds.min.x;
        }
        var maxX = camMax.x;
        if (bounds.max.x < maxX)
        {
            maxX = bounds.max.x;
        }
        bounds.min = new Vector3(minX, bounds.min.y * 1.09f);
        bounds.max = new Vector3(maxX, bounds.max.y);
        // Final zoom grows with the aspect ratio: a 1920x1080 screen gives 2.5 + 1080/1920*4 =
        // 4.75 world units of half-height.
        cam.orthographicSize = 2.5f + ((float)cam.pixelHeight) / cam.pixelWidth * 4;
        Player.player.NewLevel("puzzle_2");
        // Pairs to deal: three plus the difficulty, no more than there are face templates.
        int total = 3 + Player.player.difficulty;
        if (total > img.Count)
        {
            total = img.Count;
        }
        int totalCards = total * 2;
        // Fixed grids for 6 to 14 cards; any other count uses four rows and recomputes pairs from
        // the grid, so 18 cards become 4 columns by 4 rows, which is 16 cards and 8 pairs.
        int cardsX = 1;
        int cardsY = 1;
        if (totalCards == 6)
        {
            cardsX = 3;
            cardsY = 2;
        }
        else if (totalCards == 8)
        {
            cardsX = 4;
            cardsY = 2;
        }
        else if (totalCards == 10)
        {
            cardsX = 5;
            cardsY = 2;
        }
        else if (totalCards == 12)
        {
            cardsX = 4;
            cardsY = 3;
        }
        else if (totalCards == 14)
        {
            total = 7;
            cardsX = 7;
            cardsY = 2;
        }
        else
        {
            cardsY = 4;
            cardsX = totalCards / cardsY;
            total = cardsX * cardsY / 2;
        }
        defaultCount = total;
        // Opening reveal: cards stay as dealt for 2 seconds with up to three pairs, or 1 second
        // with more, before the countdown in Update turns them face-down.
        autoFlip = 2f;
        if (total > 3)
        {
            autoFlip = 1f;
        }
        var scale = 1f;
        var bgWidth = (bounds.max - bounds.min).x;
        var start = new Vector3(0f, 0f);
        var stepX = 2f;
        var height = (bounds.max - bounds.min).y;
        var stepY = 2f;
        // Shrinks the grid if its rows would take more than 70% of the background height; with
        // height 8 and 4 rows, 8 > 5.6 gives scale 0.7.
        if (stepY * cardsY > height * 0.7f)
        {
            scale *= height * 0.7f / (stepY * cardsY);
        }
        var deltaX = new Vector3(stepX, 0);
        var deltaY = new Vector3(0, stepY);
        // Centres the grid on the origin: with 4 columns the offset is 1.5 steps of 2, giving x =
        // -3, -1, 1, 3.
        start -= deltaX * (cardsX / 2f - 0.5f);
        start -= deltaY * (cardsY / 2f - 0.5f);
        var pos = start;

        // The starting pair id is random in 0 to img.Count - 2. Index counts cards, so two
        // consecutive cards share index / 2 and form a pair, wrapping to the first template when
        // ids run out.
        int index = UnityEngine.Random.Range(0, img.Count - 1);
        index *= 2;
        for (int y = 0; y < cardsY; ++y)
        {
            for (int x = 0; x < cardsX; ++x)
            {
                AddCardAt(pos, index / 2);
                ++index; // next
                if (index / 2 >= img.Count) // loop
                {
                    index = 0;
                }
                pos += deltaX;
            }
            pos.x = start.x;
            pos += deltaY;
        }
        container.transform.localScale = new Vector3(scale, scale);

        // swap
        if (cards.Count > 0)
        {
            // Shuffles by swapping the world positions of 100 random card pairs; picking the same
            // card twice just leaves it in place.
            for(int i=0;i<100;++i)
            {
                int idA = UnityEngine.Random.Range(0, cards.Count);
                int idB = UnityEngine.Random.Range(0, cards.Count);
                var temp = cards[idA].obj.transform.position;
                CopyTransform(idA, cards[idB].obj.transform.position);
                CopyTransform(idB, temp);
            }
        }
        postInit = true;
    }
    private void CopyTransform(int cardId, Vector3 pos)
    {
        cards[cardId].obj.transform.position = pos;
    }
    /// <summary>
    /// Animates one card each frame: t moves toward 1 (face-down) when flip is set and the card is
    /// not removed, otherwise toward 0 (face-up), and a full turn takes a quarter second.
    /// </summary>
    private void UpdateCard(MagicCard card)
    {
        float dt = Time.deltaTime * 4;
        if (card.flip && !card.removed)
        {
            card.t += dt;
            if (card.t > 1f)
            {
                card.t = 1f;
            }
        }
        else
        {
            card.t -= dt;
            if (card.t < 0f)
            {
                card.t = 0f;
            }
        }
        var scale = card.t * 2f;
        // Width is |2t - 1|, so the card narrows to nothing at t = 0.5 and widens again. The
        // visible side switches at that midpoint: the back shows above it, the front and image at
        // or below it.
        card.obj.transform.localScale = new Vector3(Mathf.Abs(scale - 1f), 1f);
        if (card.removed)
        {
            // t is clamped to exactly 0, so a removed card starts moving only once it is fully
            // face-up. It then slides toward the world origin at 10 units per second, stopping
            // within 0.1 and never overshooting.
            if (scale == 0f)
            {
                var dir = new Vector3(0f, 0f, 0f) - card.obj.transform.position;
                var dist = dir.magnitude;
                if (dist > 0.1f)
                {
                    dir = dir / dist;
                    var offsetDist = 10f * Time.deltaTime;
                    if (offsetDist > dist)
                    {
                        offsetDist = dist;
                    }
                    dir *= offsetDist;
                    card.obj.transform.position = card.obj.transform.position + dir;
                }
            }
        }
        if (scale > 1f)
        {
            card.front.SetActive(false);
            card.img.SetActive(false);
            card.back.SetActive(true);
        }
        else
        {
            card.front.SetActive(true);
            card.img.SetActive(true);
            card.back.SetActive(false);
        }
    }
    /// <summary>
    /// Builds one card from clones of the front, the back and the face template for id, adds a 2 by
    /// 3 collider so clicks can hit it, and adds it to the container and to cards.
    /// </summary>
    MagicCard AddCardAt(Vector3 pos, int id)
    {
        var card = new MagicCard();
        card.id = id;
        card.obj = new GameObject();
        card.obj.name = "" + id;

        card.front = GameObject.Instantiate(front);
        card.front.SetActive(true);
        card.back = GameObject.Instantiate(back);
        card.back.SetActive(true);
        card.img = GameObject.Instantiate(img[id]);
        card.img.SetActive(true);

        // Clones are zeroed and parented while the card object still sits at the origin, so they
        // end at local zero and follow it when it is moved.
        card.back.transform.localPosition = new Vector3(0f, 0f);
        card.front.transform.localPosition = new Vector3(0f, 0f);
        card.img.transform.localPosition = new Vector3(0f, 0f);

        card.back.transform.SetParent(card.obj.transform);
        card.front.transform.SetParent(card.obj.transform);
        card.img.transform.SetParent(card.obj.transform);

        // The card has no parent yet, so pos is a world position, and the SetParent below keeps
        // it.
        card.obj.transform.localPosition = pos;

        BoxCollider2D collider = card.obj.AddComponent<BoxCollider2D>();
        collider.size = new Vector2(2, 3);
        card.obj.transform.SetParent(container.transform);
        cards.Add(card);
        return card;
    }
    /// <summary>
    /// Shows one random pair for a second: it hides every card, turns face-up the cards sharing the
    /// chosen id, and lets the autoFlip expiry hide them again. Returns false and does nothing when
    /// no cards remain or a reveal is already running.
    /// </summary>
    public bool Hint()
    {
        if(cards.Count == 0 || autoFlip > 0f)
        {
            return false;
        }
        foreach (MagicCard c in cards)
        {
            c.flip = true;
        }
        int index = UnityEngine.Random.RandomRange(0, cards.Count);
        foreach (MagicCard c in cards)
        {
            if (c.id == cards[index].id)
            {
                c.flip = false;
            }
        }
        autoFlip = 1f;
        return true;
    }
    public MagicCard FindCard(GameObject obj)
    {
        foreach(MagicCard c in cards)
        {
            if(c.obj == obj)
            {
                return c;
            }
        }
        return null;
    }
    /// <summary>
    /// Destroys the card whose object is obj and drops it from the list, leaving the loop after the
    /// first hit because the list changes inside it; shows the win window once no cards are left.
    /// </summary>
    public void RemoveCard(GameObject obj)
    {
        foreach (MagicCard c in cards)
        {
            if (c.obj == obj)
            {
                Destroy(c.obj);
                cards.Remove(c);
                break;
            }
        }
        if(cards.Count == 0)
        {
            Win.wnd.Show();
        }
    }
    /// <summary>
    /// Runs callback after time seconds; used to delay sounds and pair removal without holding up
    /// Update.
    /// </summary>
    IEnumerator waitThenCallback(float time, UnityEngine.Events.UnityAction callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }
    IEnumerator ShowDlg()
    {
        yield return new WaitForSeconds(0.5f);
    }
    private void Update()
    {
        cardsLeft.text = LocalizedString.Localize("pairsleft")+" "+(cards.Count / 2);
        if (postInit)
        {
            postInit = false;
        }
        foreach (var card in cards)
        {
            UpdateCard(card);
        }

        if (autoFlip > 0)
        {
            autoFlip -= Time.deltaTime;
            if(autoFlip <= 0)
            {
                // Clearing the pick here drops a single unmatched card along with the reveal.
                firstFlip = null;
                foreach (MagicCard c in cards)
                {
                    c.flip = true;
                }
            }
        }
        // Clicks are read only when no reveal is running and the button has been released since
        // the last click, so holding it down picks at most one card.
        if (autoFlip <= 0 && !touchStarted)
        {
            if (Input.GetMouseButton(0))
            {
                if (!Player.player.pause) {
                    var mousePos = Input.mousePosition;
                    // Presses in the bottom 12% of the screen are ignored.
                    if (mousePos.y > Camera.main.pixelHeight * 0.12f) {
                        touchStartCameraPos = cam.transform.position;
                        touchStarted = true;
                        Vector3 pos = cam.ScreenToWorldPoint(Input.mousePosition);
                        RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero);
                        if (hit != null && hit.collider != null) {
                            var card = FindCard(hit.collider.gameObject);
                            // Only face-down, unremoved cards can be picked, which also stops the
                            // first card from being picked again as the second.
                            if (card != null && card.flip && !card.removed) {
                                AudioManager.Sfx("card");
                                card.flip = false;
                                if (firstFlip == null) {
                                    firstFlip = card;
                                } else if (firstFlip != null) {
                                    // A mismatch starts a one-second reveal that blocks clicks and
                                    // then turns both cards face-down; the wrong-pair sound plays
                                    // at that moment.
                                    if (card.id != firstFlip.id) {
                                        autoFlip = 1f;
                                        StartCoroutine(waitThenCallback(1f,
                                        () => {
                                            AudioManager.Sfx("card_wrong");
                                        }));
                                    } else {
                                        // On a match the pick is cleared at once. After half a
                                        // second the pair is drawn above other sprites and marked
                                        // removed, so it slides to the centre. After one second
                                        // the 100 bonus is shown at the first card and both cards
                                        // are destroyed.
                                        var card1 = firstFlip;
                                        firstFlip = null;
                                        StartCoroutine(waitThenCallback(0.5f,
                                        () => {
                                            card1.front.GetComponent<SpriteRenderer>().sortingOrder = 1000;
                                            card1.img.GetComponent<SpriteRenderer>().sortingOrder = 1001;
                                            card.front.GetComponent<SpriteRenderer>().sortingOrder = 1002;
                                            card.img.GetComponent<SpriteRenderer>().sortingOrder = 1003;
                                            card1.removed = true;
                                            card.removed = true;
                                            AudioManager.Sfx("found");
                                        }));
                                        StartCoroutine(waitThenCallback(1f, 
                                        () =>
                                        {                                            
                                            HOInterface.gui.AddBonus(Camera.main.WorldToScreenPoint(card1.obj.transform.position), 100);
                                            RemoveCard(card.obj);
                                            RemoveCard(card1.obj);
                                        }));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Releasing the button re-arms input for the next click.
        if (touchStarted && !Input.GetMouseButton(0))
        {
            touchStarted = false;
        }
    }
}
