/*
 * Drives the gift and the incubators: catching until the gift appears, tapping it for an egg,
 * putting an egg into an incubator and letting it hatch. Eggs, InIncubators and Specials are
 * comma-led index lists in PlayerPrefs, read by splitting on commas. Incubated builds the shared
 * state in which egg 0 fills the start's only incubator.
 */
using UnityEngine;
using Xunit;

public class GiftAndIncubatorTests
{
    [Fact]
    public void TappingTheGiftUnlocksItsEgg()
    {
        Scene s = Play.Start();
        Play.UntilGift(s);
        Assert.False(s.mg.gift.activeSelf);
        // After the tap, timeCreateGift must be set again to between 29 and 60.
        Assert.InRange(s.mg.timeCreateGift, 29f, 60f);
        // Eggs starts empty here, so one gift leaves it like ",n" and index 1 is that egg.
        int n = int.Parse(PlayerPrefs.GetString("Eggs").Split(',')[1]);
        Assert.True(s.mg.buttonsEggs[n].interactable);
        Assert.True(s.mg.imageBtnEggs.activeSelf);
    }

    [Fact]
    public void AnEggAlreadyHeldIsNotAddedAgain()
    {
        // With eggs 0, 1 and 2 already held, the gift's egg must leave the list as given and show
        // no new-egg badge.
        Scene s = Play.Start("Eggs=,0,1,2");
        Play.UntilGift(s);
        Assert.False(s.mg.gift.activeSelf);
        Assert.Equal(",0,1,2", PlayerPrefs.GetString("Eggs"));
        Assert.False(s.mg.imageBtnEggs.activeSelf);
    }

    static Scene Incubated()
    {
        Scene s = Play.Start("Eggs=,0,1");
        // Opens the egg menu, picks egg 0 and confirms it.
        Play.Run(s, "click Eggs true", "click OpenPanelEggs 0", "click YesPanelEggs");
        return s;
    }

    [Fact]
    public void AnEggGoesIntoTheFreeIncubator()
    {
        Scene s = Incubated();
        // The only incubator is now taken, so the count must read 0 and turn red.
        Assert.Equal("X 0", s.mg.incubatorText.text);
        Assert.Equal(new Color(1, 0, 0, 1), s.mg.incubatorText.color);
        Assert.Equal(0, PlayerPrefs.GetInt("TotalIncubator"));
        Assert.Equal(",0", PlayerPrefs.GetString("InIncubators"));
        Assert.True(s.mg.incubatorImage[0].activeSelf);
    }

    [Fact]
    public void TheEggPanelDoesNotOpenWithNoFreeIncubatorOrForAnEggAlreadyIn()
    {
        Scene s = Incubated();
        // Egg 1 is held, but no incubator is free, so its panel must stay shut.
        s.Run("click OpenPanelEggs 1");
        Assert.False(s.mg.panelEggs.activeSelf);

        // With two incubators one is still free after egg 0 goes in, so the refusal to reopen egg
        // 0 comes from the egg already being inside.
        s = Play.Start("Check=a", "PocketBall=10", "TotalIncubator=2", "TimeInGame=0", "Eggs=,0,1");
        Play.Run(s, "click Eggs true", "click OpenPanelEggs 0", "click YesPanelEggs", "click OpenPanelEggs 0");
        Assert.False(s.mg.panelEggs.activeSelf);
    }

    [Fact]
    public void AnIncubatedEggHatchesIntoItsSpecialOnce()
    {
        Scene s = Incubated();
        // After 31 seconds the egg must have hatched, and its button must show end[0] itself.
        s.Run("wait 31");
        Assert.Same(s.incubators.end[0], s.mg.buttonsEggs[0].image.sprite);
        Assert.False(s.mg.incubatorImage[0].activeSelf);
        Assert.True(s.mg.buttonsSpecials[0].interactable);
        Assert.True(s.mg.imageBtnSpecials.activeSelf);
        Play.Run(s, "click OpenPanelEggs 0", "click Specials true", "click OpenInfoSpecials 0");
        Assert.True(s.mg.panelEndIncubator.activeSelf);
        Assert.False(s.mg.buttonsEggs[0].interactable);
        Assert.False(s.mg.imageBtnSpecials.activeSelf);
        Assert.True(s.mg.panelInfoSpecials[0].activeSelf);

        // A new Scene on the same prefs must keep the hatched state and the saved special.
        s = new Scene();
        Assert.Same(s.incubators.end[0], s.mg.buttonsEggs[0].image.sprite);
        Assert.False(s.mg.incubatorImage[0].activeSelf);
        Assert.Equal(",0", PlayerPrefs.GetString("Specials"));
    }
}
