/*
 * Tests the items two ways. Stored items are counted in PreferenceHelper and spent with the
 * battle's item buttons. Loadout items are chosen per slot with the LoadoutButtons before a battle
 * and used from the battle's Slot objects. Each test sets counts through PreferenceHelper or
 * ItemManager's enabled flags, clicks through Player, then checks the effect on timer, words, grid
 * or health together with what remains. Player.Click's result is asserted false where a spent or
 * refused item must not react.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ItemTests : GameTest
{
    [Fact]
    public void StoredItemsTakeEffectAndSpendOne()
    {
        StartBattle("SurvivalButton");
        // The first click freezes the word timer. A second click 2 seconds later, while it is
        // still frozen, spends nothing, so 1 of the 2 items remains. The timer runs again by 6
        // seconds after the first click.
        PreferenceHelper.RemainingTimeItems = 2;
        Player.Click("TimeItemButton");
        string time = Find<BattleSettings>().wordTimeText.text;
        Player.Wait(2);
        Player.Click("TimeItemButton");
        Assert.Equal(1, PreferenceHelper.RemainingTimeItems);
        Assert.Equal(time, Find<BattleSettings>().wordTimeText.text);
        Player.Wait(4);
        Assert.NotEqual(time, Find<BattleSettings>().wordTimeText.text);

        Word found = Words[0];
        DragWord(found);
        Player.Click("ClueItemButton");
        // Single requires the clue to highlight exactly one unfound word. It spends the only clue
        // item, so a further click is refused.
        Word highlighted = Words.Single(w => w.Highlight);
        Assert.All(Cells(highlighted), c => Assert.Equal(c.highlightedColor, c.backgroundImage.color));
        Assert.Equal(0, PreferenceHelper.RemainingClueItems);
        Assert.False(Player.Click("ClueItemButton"));

        List<string> before = Grid();
        Player.Click("ShuffleItemButton");
        // Shuffling moves letters but keeps the found word's cells found and the highlighted
        // word's other cells highlighted. Cells is recomputed from the moved slots, and cells
        // shared with the found word are excluded because found takes precedence.
        Assert.NotEqual(before, Grid());
        Assert.All(Cells(found), c => Assert.True(c.Found));
        Assert.All(Cells(highlighted).Except(Cells(found)), c => Assert.Equal(c.highlightedColor, c.backgroundImage.color));
        Assert.Equal(0, PreferenceHelper.RemainingShuffleItems);

        List<Word> round = Words.ToList();
        Player.Click("SkipItemButton");
        Assert.Contains(Find<SoundManager>().GetComponentsInChildren<AudioSource>(), s => s.clip.name == "sfxSkip");
        // A skip replaces every word of the round, plays sfxSkip and resets the combo to 1. With
        // none left, the button is disabled.
        Assert.Empty(Words.Select(w => w.Value).Intersect(round.Select(w => w.Value)));
        Assert.Equal(0, PreferenceHelper.RemainingSkipItems);
        Assert.Equal(1, Status.GetCombo());
        Assert.False(Find<Button>("SkipItemButton").interactable);
    }

    [Fact]
    public void AClueItemWithNoWordLeftToHighlightIsNotSpent()
    {
        StartBattle("RushButton");
        PreferenceHelper.RemainingClueItems = 2;
        // A Rush round has one word, so the first clue highlights it. The second finds nothing
        // left to highlight and keeps its item, going from 2 to 1.
        Player.Click("ClueItemButton");
        Player.Click("ClueItemButton");
        Assert.Equal(1, PreferenceHelper.RemainingClueItems);
    }

    [Fact]
    public void TheLoadoutCyclesItsItemAndSlotItemsTakeEffect()
    {
        OpenBattle("SurvivalButton");
        ItemManager manager = Find<ItemManager>();
        // The first slot's starting item varies, so it is clicked up to three times to reach Clue.
        // From there it cycles Clue, Time, Heal.
        for (int i = 0; i < 3 && Find<Text>("LoadoutText1").text != "Clue"; i++)
        {
            Player.Click("LoadoutButton1");
        }
        Assert.StartsWith("ClueItem", manager.currentItemOne.name);
        Player.Click("LoadoutButton1");
        Assert.Equal("Time", Find<Text>("LoadoutText1").text);
        Assert.StartsWith("ClockItem", manager.currentItemOne.name);
        Player.Click("LoadoutButton1");
        Assert.Equal("Heal", Find<Text>("LoadoutText1").text);
        Assert.StartsWith("HealItem", manager.currentItemOne.name);
        for (int i = 0; i < 3 && Find<Text>("LoadoutText2").text != "Clue"; i++)
        {
            Player.Click("LoadoutButton2");
        }

        Player.Click("StartButton");
        PercentageBar health = Find<BattleSettings>().healthBar;
        List<string> before = Grid();
        // Heal at full health is refused: the grid is unchanged and the slot keeps its item, which
        // Unity's bool conversion of currentItemOne shows. After a find and 12.1 seconds, one
        // timeout takes health from 6 to 5. The heal then restores 6 and empties the slot.
        Player.Click("Slot1/HealItem(Clone)");
        Assert.Equal(before, Grid());
        Assert.True(manager.currentItemOne);
        DragWord(Words[0]);
        Player.Wait(12.1f);
        Assert.Equal(5, health.currentValue);
        Player.Click("Slot1/HealItem(Clone)");
        Assert.Equal(6, health.currentValue);
        Assert.False(manager.currentItemOne);

        // Words[0] is found, so the slot clue highlights Words[1]. It counts as the second item
        // used, while the combo stays at 1 after the timeout.
        Player.Click("Slot2/ClueItem(Clone)");
        Assert.True(Words[1].Highlight);
        Assert.Equal(2, Status.GetItemsUsedCount());
        Assert.Equal(1, Status.GetCombo());
        Assert.False(manager.currentItemTwo);

        before = Grid();
        // The battle's own ShuffleButton reshuffles once and is then removed, so Find gives null.
        Player.Click("ShuffleButton");
        Assert.NotEqual(before, Grid());
        Assert.Null(Player.Find("ShuffleButton"));
    }

    [Fact]
    public void TheLoadoutStartsOnlyOnItemsASlotHolds()
    {
        Player.Click("RushButton");
        // The loadout is reopened six times. Each time every button must start on Clue, Time or
        // Heal, and every slot must hold an item object.
        for (int load = 0; load < 6; load++)
        {
            Player.Click("MasterButton");
            ItemManager manager = Find<ItemManager>();
            Assert.All(new[] { "LoadoutButton1", "LoadoutButton2", "LoadoutButton3" },
                name => Assert.Contains(Find<ItemSelectButton>(name).itemType, new[] { ItemType.Clue, ItemType.Time, ItemType.Heal }));
            Assert.True(manager.currentItemOne && manager.currentItemTwo && manager.currentItemThree);
            Player.Click("ExitButton");
        }
    }

    [Fact]
    public void TheLoadoutSkipsDisabledItemsAndEmptiesWhenAllAreOff()
    {
        OpenBattle("RushButton");
        ItemManager manager = Find<ItemManager>();
        ItemSelectButton select = Find<ItemSelectButton>("LoadoutButton1");
        // With Heal disabled, the click after Time wraps to Clue. Each further disabled item is
        // then skipped. Once all three are off the button shows None, the rule text appears, the
        // other loadout buttons are gone and no slot holds an item.
        manager.healEnabled = false;
        for (int i = 0; i < 3 && select.itemType != ItemType.Time; i++)
        {
            Player.Click("LoadoutButton1");
        }
        Player.Click("LoadoutButton1");
        Assert.Equal(ItemType.Clue, select.itemType);
        manager.clueEnabled = false;
        Player.Click("LoadoutButton1");
        Assert.Equal(ItemType.Time, select.itemType);
        manager.timeEnabled = false;
        Player.Click("LoadoutButton1");
        Assert.Equal(ItemType.None, select.itemType);
        Assert.Contains("ItemRuleText", Screen);
        Assert.Null(Player.Find("LoadoutButton2"));
        Assert.False(manager.currentItemOne || manager.currentItemTwo || manager.currentItemThree);
    }

    [Fact]
    public void TheSpinnersAdStartsTheReelsAndEachTapStopsOneForAnItem()
    {
        OpenBattle("RushButton");
        Player.Click("PowerUpButton");
        Assert.Contains("PowerUpPanel", Screen);
        Player.Tap();
        // Before the ad has been watched, the stored items total 4.
        Assert.Equal(4, StoredItems());
        Player.Click("SpinnerAdButton");
        // The ad button works once; a second click is refused.
        Assert.False(Player.Click("SpinnerAdButton"));
        Player.Wait(1);
        Spinner[] reels = { Find<Spinner>("Spinner1"), Find<Spinner>("Spinner2"), Find<Spinner>("Spinner3") };
        for (int stopped = 1; stopped <= 3; stopped++)
        {
            // After a second of spinning, each tap stops the next reel in order, Spinner1 first.
            // Each stop stores one item, raising the total to 5, 6, then 7.
            Player.Tap();
            Player.Wait(0.5f);
            Assert.Equal(stopped, reels.Count(r => r.HasStopped()));
            Assert.True(reels[stopped - 1].HasStopped());
            Assert.Equal(4 + stopped, StoredItems());
        }
    }
}
