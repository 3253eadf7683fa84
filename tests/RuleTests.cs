/*
 * Checks number rules by calling MainScene and Brick_Item_Controller methods directly: fixed-width
 * score and coin text, which layout a level shows, pipe targets, and what each brick gives.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void ScoreAndCoinsArePaddedToAFixedWidth()
    {
        Level();
        // The prefix shrinks as the digits grow, so 123456 gets none; numScore is zeroed each
        // round so the text shows just that value.
        var widths = new (int, string)[] { (7, "QkNnWVs="), (42, "QkNnWQ=="), (123, "QkNn"), (1234, "QkM="), (12345, "Qg=="), (123456, "") };
        foreach (var (score, prefix) in widths)
        {
            GameContex.numScore = 0;
            Main.ChangeScore(score);
            Assert.Equal(Decode(prefix) + score, Main.textScore.text);
        }
        Main.ChangeCoin(5);
        Assert.Equal(Decode("ClNn") + 5, Main.textCoin.text);
        Main.ChangeCoin(7);
        Assert.Equal(Decode("ClM=") + 12, Main.textCoin.text);
        Main.ChangeCoin(20);
        // 5 + 7 + 20 gives 32 coins, with lives still at 3.
        Assert.Equal((32, 3), (GameContex.numCoin, GameContex.numLifes));

        Boot();
        GameContex.numScore = 99999;
        GameContex.numCoin = 10;
        Run("click HomeButton.ButtonPlay", "frames 2");
        Assert.Equal(Decode("Qg==") + 99999, ReadyScene.Instance.numScoreTop.text);
        Assert.Equal(Decode("ClM=") + 10, ReadyScene.Instance.numCoinTop.text);
    }

    [Fact]
    public void LevelsPast11CycleThrough4To11()
    {
        // Level 11 shows itself; above that the layout wraps over 4 to 11, for example 12 to 4, 19
        // to 11 and 28 to 4.
        foreach (var (level, shown) in new[] { (11, 11), (12, 4), (19, 11), (28, 4) })
        {
            Level(level);
            Assert.True(((GameObject)typeof(MainScene).GetField("level" + shown).GetValue(Main)).activeSelf);
        }
    }

    [Fact]
    public void AHorizontalPipePast10GoesToTheNextLevel()
    {
        // Levels 10 and 11 at x 23 both lead to 12; level 11 at x 20.5 leads to 13.
        foreach (var (level, pipe, next) in new[] { (10, 23f, 12), (11, 23f, 12), (11, 20.5f, 13) })
        {
            Level(level);
            Place(Player, pipe, 0.49f);
            Run("frames 3", "press btn_PlayerDown");
            Assert.Equal(next, GameContex.nextLevel);
        }
    }

    [Fact]
    public void EachBrickTypeGivesWhatItHoldsThenLocks()
    {
        Level();
        var plain = Named("brick_coin_in_brick").GetComponent<Brick_Item_Controller>();
        plain.numCoinInBrick = 1;
        // A small player's hit gives no coin; a big player's hit gives the one coin set above plus
        // 200 score.
        plain.TriggerHead();
        Assert.Equal(0, GameContex.numCoin);
        GameContex.isSupperMario = true;
        plain.TriggerHead();
        Assert.Equal((1, 200), (GameContex.numCoin, GameContex.numScore));
        var flower = Named("brick_brick_hoa").GetComponent<Brick_Item_Controller>();
        flower.TriggerHead();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Item_Controller>());
        Named("brick_brick_sao").GetComponent<Brick_Item_Controller>().TriggerHead();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Item_Sao_Controller>());
        GameContex.isSupperMario = false;
        Run("frames 30");
        // Hit again after its first use, the flower brick gives nothing; a fresh level then shows
        // that a small player's first hit gives a mushroom.
        flower.TriggerHead();
        Assert.Null(UnityEngine.Object.FindObjectOfType<Item_Nam_Controller>());

        Level();
        Named("brick_brick_hoa").GetComponent<Brick_Item_Controller>().TriggerHead();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Item_Nam_Controller>());
    }
}
