/*
 * Checks the menus, the ads and the reward videos. Ad events are watched by redirecting Console
 * output and counting lines that begin with "Ad: ", and the original writer is put back in finally
 * even when a step throws. Menu buttons take a true or false argument to open or close, and each
 * is checked through its panel's Animator bool.
 */
using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class MenuAndAdTests
{
    [Fact]
    public void MenusOpenAndCloseAndTheMenuPausesTheSearch()
    {
        Scene s = Play.Start();
        // Each tuple pairs a button, the object holding its Animator and the bool that the button
        // sets.
        foreach ((string button, string menu, string flag) in new[] { ("Help", "PanelHelp", "HelpOn"), ("Pokedinos", "menuPokedinos", "PokedinosOn"),
            ("Specials", "menuSpecials", "SpecialsOn"), ("Eggs", "menuEggs", "EggsOn"), ("Shop", "menuShop", "ShopOn"), ("Menu", "PanelMenu", "MenuOn") })
        {
            s.Run("click " + button + " true");
            Assert.True(s.objects[menu].GetComponent<Animator>().GetBool(flag));
            s.Run("click " + button + " false");
            Assert.False(s.objects[menu].GetComponent<Animator>().GetBool(flag));
        }

        s.Run("click Menu true");
        float left = s.mg.timeCreate;
        s.Run("wait 1");
        // timeCreate must not change during the second the menu is open.
        Assert.Equal(left, s.mg.timeCreate);
        s.Run("click Menu false");
        // Closing the menu must restart the timer and the music.
        Assert.True(s.mg.timeCount);
        Assert.True(s.mg.panelPokedino.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AnOpenMenuShowsOneBannerAndEveryEighthMenuTapAnInterstitial()
    {
        Scene s = Play.Start();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Play.Run(s, "click Menu true", "wait 1", "click Menu false");
            // Fifteen info taps after the menu was opened and closed must bring exactly two
            // interstitials, while the banner must show and go down once each.
            for (int i = 0; i < 15; i++) s.Run("click OpenInfo 0");
        }
        finally
        {
            Console.SetOut(console);
        }
        string[] lines = output.ToString().Split('\n');
        Assert.Equal(1, lines.Count(l => l.StartsWith("Ad: banner shown")));
        Assert.Equal(1, lines.Count(l => l.StartsWith("Ad: banner taken down")));
        Assert.Equal(2, lines.Count(l => l.StartsWith("Ad: interstitial shown")));
    }

    [Fact]
    public void VideosPayBallsAndEveryThirdOneAnIncubator()
    {
        Scene s = Play.Start();
        s.Run("click VideoBalls");
        // The ball reward is the video reward's Amount added to the first start's 10.
        Assert.Equal(10 + (int)RewardBasedVideoAd.reward.Amount, PlayerPrefs.GetInt("PocketBall"));
        s.Run("click VideoIncubator");
        Assert.Equal("WATCH 2 VIDEOS MORE TO WIN 1 INCUBATOR", s.mg.videoIncubatorText.text);
        s.Run("click VideoIncubator");
        Assert.Equal("WATCH 1 VIDEOS MORE TO WIN 1 INCUBATOR", s.mg.videoIncubatorText.text);
        s.Run("click VideoIncubator");
        // The third video must reset the text and add one incubator to the start's one, giving 2.
        Assert.Equal("WATCH 3 VIDEOS TO WIN 1 INCUBATOR", s.mg.videoIncubatorText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("TotalIncubator"));
    }

    [Fact]
    public void InfoOpensOnlyForWhatIsCaughtOrUnlocked()
    {
        Scene s = Play.Start();
        // Nothing is caught or unlocked at a first start, so both index-1 info panels must stay
        // closed.
        Play.Run(s, "click OpenInfo 1", "click OpenInfoSpecials 1");
        Assert.False(s.mg.panelInfo[1].activeSelf);
        Assert.False(s.mg.panelInfoSpecials[1].activeSelf);
    }
}
