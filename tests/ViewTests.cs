/*
 * Steps the battle view and the word highlight bar through simulated frames and checks where they
 * end up.
 */
using UnityEngine;
using Xunit;

public class ViewTests : GameTest
{
    [Fact]
    public void TheScorePopUpRisesAndIsGoneAfterItsTime()
    {
        OpenBattle("RushButton");
        GameObject popUp = (GameObject)Object.Instantiate(Find<BattleSettings>().scorePopUpPrefab, new Vector3(1, 0, 0), Quaternion.identity);
        Player.Wait(1);
        // A destroyed Unity object converts to false, so this asserts the pop-up still exists.
        Assert.True(popUp);
        // Spawned at y 0, the pop-up has risen about 1.5 units and faded fully after one second,
        // and it is destroyed by 1.3 s.
        Assert.InRange(popUp.transform.position.y, 1.4f, 1.6f);
        Assert.Equal(0, popUp.GetComponent<UnityEngine.UI.Text>().color.a);
        Player.Wait(0.3f);
        Assert.False(popUp);
    }

    [Fact]
    public void AWordHighlightStretchesBetweenItsPoints()
    {
        GameObject bar = new GameObject("highlight");
        WordHighLight highlight = bar.AddComponent<WordHighLight>();
        highlight.pointOne = new GameObject("one");
        highlight.pointTwo = new GameObject("two");
        highlight.pointTwo.transform.position = new Vector3(3, 4, 0);
        Player.Wait(Player.FrameTime);
        // With points at the origin and (3, 4, 0), the bar sits at the midpoint (1.5, 2), its x
        // scale is the distance 5, and its right axis is the unit vector (-0.6, -0.8), from point
        // two toward point one.
        Assert.Equal(new Vector3(1.5f, 2, 0), bar.transform.position);
        Assert.Equal(5, bar.transform.localScale.x);
        Assert.Equal(new Vector3(-0.6f, -0.8f, 0), bar.transform.right);
    }
}
