/*
 * Plays rounds through CardsScene on the scene that the example builds.
 */
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test rebuilds the scene, and the singletons and the language are static, so the assembly
/// attribute keeps these tests from running in parallel.
/// </summary>
public class CardsSceneTests
{
    /// <summary>
    /// A card counts as face-up whenever its back image is inactive.
    /// </summary>
    static bool FaceUp(MagicCard card) => !card.back.activeSelf;

    /// <summary>
    /// Clicks both cards with this id in deal order; it expects the id to be dealt exactly twice.
    /// </summary>
    static void Pick(int id)
    {
        var pair = Host.Cards().Where(c => c.id == id).ToList();
        Host.Click(pair[0]);
        Host.Click(pair[1]);
    }

    [Theory]
    [InlineData(0, 8, 6, 2f)]  // a fixed grid, three pairs and a two-second reveal
    [InlineData(5, 4, 8, 1f)]  // capped by four templates
    [InlineData(6, 9, 16, 1f)] // 18 cards recomputed to a 4 by 4 grid
    public void DealsPairsFaceUpThenFaceDown(int difficulty, int templates, int count, float reveal)
    {
        Host.Build(difficulty, templates);
        var cards = Host.Cards();
        Assert.Equal(count, cards.Count);
        Assert.All(cards.GroupBy(c => c.id), pair => Assert.Equal(2, pair.Count()));
        // Checks one tenth of a second before the reveal ends, then again half a second later,
        // when every card has turned face-down.
        Host.Run(reveal - 0.1f);
        Assert.All(cards, c => Assert.True(FaceUp(c)));
        Host.Run(0.5f);
        Assert.All(cards, c => Assert.False(FaceUp(c)));
    }

    [Fact]
    public void MismatchTurnsBackAndMatchIsRemovedWithBonus()
    {
        var scene = Host.Build(1);
        // Two seconds covers the reveal, so the clicks that follow are accepted.
        Host.Run(2f);
        var first = Host.Cards()[0];
        var other = Host.Cards().First(c => c.id != first.id);
        Host.Click(first);
        Host.Click(other);
        // Half a second after a mismatch both cards still show their faces; one more second later
        // both are face-down.
        Host.Run(0.5f);
        Assert.True(FaceUp(first) && FaceUp(other));
        Host.Run(1f);
        Assert.False(FaceUp(first) || FaceUp(other));
        Assert.Equal("card_wrong", Host.Sounds().Last());

        Pick(first.id);
        Host.Run(1.5f);
        // Difficulty 1 deals eight cards, and the found pair leaves board/cards, so six remain.
        Assert.Equal(6, Host.Cards().Count);
        Assert.DoesNotContain(Host.Cards(), c => c.id == first.id);
        Assert.Equal("found", Host.Sounds().Last());
        Assert.Equal(100, HOInterface.gui.score);
        Assert.Equal("Pairs left: 3", scene.cardsLeft.text);
    }

    [Fact]
    public void ClickDuringRevealWhilePausedOrOnBottomDoesNothing()
    {
        Host.Build(5);
        // Picks the lowest card on the screen, and the first click lands during the reveal.
        var card = Host.Cards().OrderBy(c => c.obj.transform.position.y).First();
        Host.Click(card);
        Host.Run(2f);
        Player.player.pause = true;
        Host.Click(card);
        Player.player.pause = false;
        var p = Host.ScreenPosition(card);
        // Clicks at the card's x but at 11% of the screen height.
        Host.Click(p.x, 1080 * 0.11f);
        Assert.Empty(Host.Sounds());
        Assert.DoesNotContain(Host.Cards(), FaceUp);
        // Once the reveal is over and the game is unpaused, a click on the card is accepted and
        // plays "card".
        Host.Click(card);
        Assert.Equal("card", Host.Sounds().Single());
    }

    [Fact]
    public void HintShowsOnePairThenHidesIt()
    {
        var scene = Host.Build(1);
        // Hint returns false while the cards are still being revealed.
        Assert.False(scene.Hint());
        Host.Run(2f);
        Assert.True(scene.Hint());
        Host.Run(0.5f);
        var shown = Host.Cards().Where(FaceUp).ToList();
        Assert.Equal(2, shown.Count);
        Assert.Equal(shown[0].id, shown[1].id);
        Host.Run(1f);
        Assert.DoesNotContain(Host.Cards(), FaceUp);
    }

    [Fact]
    public void WinShowsOnlyAfterLastPair()
    {
        var scene = Host.Build(0);
        Host.Run(3f);
        // The ids are copied to a list first, because each found pair is taken off the board.
        foreach (var id in Host.Cards().Select(c => c.id).Distinct().ToList())
        {
            Assert.False(Win.wnd.gameObject.activeSelf);
            Pick(id);
            Host.Run(1.5f);
        }
        Assert.True(Win.wnd.gameObject.activeSelf);
        // With every pair found, Hint has nothing left to show.
        Assert.False(scene.Hint());
    }

    [Fact]
    public void PairsLeftLabelIsLocalisedFromDataWithCount()
    {
        var scene = Host.Build(1);
        LocalizedString.language = "de";
        try
        {
            // The language is changed after Build, so one more frame is needed to refresh the
            // label with the German text and four pairs.
            Host.Run(1f / 60f);
            Assert.Equal("Verbleibende Paare: 4", scene.cardsLeft.text);
        }
        finally
        {
            // Resets the static language so the tests that follow see English.
            LocalizedString.language = "en";
        }
    }
}
