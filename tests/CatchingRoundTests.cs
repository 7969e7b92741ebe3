/*
 * Plays catch rounds end to end through Play's helpers and checks both scene fields and what lands
 * in PlayerPrefs. Each test starts from a new prefs file and random seed 7, so the search timing
 * and the placement picks repeat from run to run. Most tests reach the shown ball through
 * Play.Found, which waits 11 seconds, then looks at and taps go. The last test builds a second
 * Scene on the same prefs file to check that saved values come back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CatchingRoundTests
{
    [Fact]
    public void AFirstStartGivesTenBallsAndOneIncubatorAndPlaysTheMusic()
    {
        Scene s = Play.Start();
        // An empty prefs file makes this a first start, and the test expects it to write all three
        // starting keys.
        Assert.Equal("a", PlayerPrefs.GetString("Check"));
        Assert.Equal(10, PlayerPrefs.GetInt("PocketBall"));
        Assert.Equal(1, PlayerPrefs.GetInt("TotalIncubator"));
        Assert.Equal("X 10", s.mg.pocketBall.text);
        Assert.Equal("X 1", s.mg.incubatorText.text);
        Assert.True(s.mg.panelPokedino.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheSearchShowsThreeMessagesThenTheMonster()
    {
        Scene s = Play.Start();
        // Help opened and closed on the way does not silence the monster.
        Play.Run(s, "click Help true", "click Help false");
        // changeMsj is taken as the spacing between messages: waiting one and a half of it crosses
        // the first change without landing on a boundary, and each later wait of one spacing moves
        // exactly one message on.
        float third = s.mg.changeMsj;
        Assert.Equal("Searching Monsters...", s.mg.consola.text);
        s.Run("wait " + third * 1.5f);
        Assert.Equal("There's a Monster very near here...", s.mg.consola.text);
        s.Run("wait " + third);
        Assert.Equal("Follow just a few steps more ...", s.mg.consola.text);
        // go must still be hidden while the second message shows.
        Assert.False(s.mg.go.activeSelf);
        s.Run("wait " + third);
        Assert.Equal("Add it to your collection!", s.mg.consola.text);
        Assert.True(s.mg.go.GetComponent<AudioSource>().isPlaying);
        s.Run("wait 10");
        // Every monster in the list can be placed, the last one too.
        Assert.Contains(s.mg.dinos[^1].texture, Enumerable.Range(0, 40).Select(i => { s.mg.posiciono(); return s.mg.go.GetComponent<MeshRenderer>().material.mainTexture; }));
        // TimeInGame is stored as a string, so it is parsed; at least 3.5 spacings plus 10 seconds
        // have been waited by now.
        Assert.True(float.Parse(PlayerPrefs.GetString("TimeInGame")) >= 10);
    }

    [Fact]
    public void TappingTheMonsterShowsTheBallOrWithNoneLeftThePrompt()
    {
        Scene s = Play.Found();
        Assert.True(s.mg.pokeball.activeSelf);
        Assert.False(s.mg.morePocketBall.enabled);

        // All four start keys are given so that the start keeps zero balls; the tap must then show
        // the prompt and turn the counter red (1, 0, 0, 1).
        s = Play.Found("Check=a", "PocketBall=0", "TotalIncubator=1", "TimeInGame=0");
        Assert.False(s.mg.pokeball.activeSelf);
        Assert.True(s.mg.morePocketBall.enabled);
        Assert.Equal(new Color(1, 0, 0, 1), s.mg.pocketBall.color);
    }

    [Fact]
    public void OnlyALongUpwardSwipeThrowsAndSpendsABall()
    {
        Scene s = Play.Found();
        // The first swipe differs from the throwing one in its first two numbers and the second in
        // its third; neither may spend a ball.
        s.Run("swipe 300 50 0.3");
        s.Run("swipe 0 250 0.1");
        Assert.Equal(10, s.mg.pokeballCount);
        s.Run("swipe 0 250 0.3");
        Assert.Equal(9, s.mg.pokeballCount);
        // The spent ball must be written to PlayerPrefs at once, not only held in pokeballCount.
        Assert.Equal(9, PlayerPrefs.GetInt("PocketBall"));
    }

    [Fact]
    public void SpaceShowsTheBallAndThrowsItWithoutSpendingOne()
    {
        Scene s = Play.Start();
        // The first space press shows the ball without any tap; the second must release it from
        // kinematic while leaving the count at 10.
        s.Run("space");
        Assert.True(s.mg.pokeball.activeSelf);
        s.Run("space");
        Assert.False(s.mg.pokeball.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(10, s.mg.pokeballCount);

        // After the Jump throw lands, a swipe throws the ball where it is swiped and catches.
        Play.Run(s, "wait 12", "look go", "tap go", "swipe 0 250 0.3", "wait 3.5");
        Assert.NotEqual("", PlayerPrefs.GetString("DinosUnlocked"));
    }

    [Fact]
    public void AHitCapturesTheMonsterWithTheCameraStillThenSearchesAgain()
    {
        Scene s = Play.Found();
        // One second after the hit the camera must ignore look commands: the rotation before and
        // after looking at gift must be equal.
        Play.Run(s, "swipe 0 250 0.3", "wait 1");
        Assert.True(s.mg.inAnim);
        Quaternion view = s.objects["Camera"].transform.rotation;
        s.Run("look gift");
        Assert.Equal(view, s.objects["Camera"].transform.rotation);

        s.Run("wait 2.5");
        // DinosUnlocked is a comma-led list, so for ",3" Split gives "" and "3", and index 1 is
        // the first caught index.
        int n = int.Parse(PlayerPrefs.GetString("DinosUnlocked").Split(',')[1]);
        // Assert.Same needs the button to hold the very sprite object from dinos, not an equal
        // one.
        Assert.Same(s.mg.dinos[n], s.mg.buttons[n].GetComponent<Image>().sprite);
        Assert.True(s.mg.imageBtnPokedinos.activeSelf);
        Assert.True(s.mg.panelInfo[n].activeSelf);
        Assert.False(s.mg.go.activeSelf);
        // A new timeCreate between 9 and 40 shows the next search was set up.
        Assert.InRange(s.mg.timeCreate, 9f, 40f);
        Assert.False(s.objects["Camera"].GetComponent<moveCamera>().touched);
        s.Run("click Pokedinos true");
        Assert.False(s.mg.imageBtnPokedinos.activeSelf);
    }

    [Fact]
    public void AMissedBallComesBackToHandUntilNoneAreLeft()
    {
        // Two balls: the first miss must return the ball to hand, the second must leave none.
        Scene s = Play.Found("Check=a", "PocketBall=2", "TotalIncubator=1", "TimeInGame=0");
        Play.Run(s, "swipe 0 600 0.3", "wait 4");
        Assert.True(s.mg.pokeball.activeSelf);
        // Four seconds lets the missed ball come back to within 0.01 of PokeballPos.
        Assert.True((s.mg.pokeball.transform.position - s.objects["PokeballPos"].transform.position).magnitude < 0.01f);
        // Holding the ball still does not throw it again with the last swipe's direction.
        s.Run("swipe 0 0 0.3");
        // Only the first throw spent a ball, so 2 became 1 and the still swipe spent none.
        Assert.Equal(1, s.mg.pokeballCount);
        Play.Run(s, "swipe 0 600 0.3", "wait 4");
        Assert.False(s.mg.pokeball.activeSelf);
        Assert.True(s.mg.morePocketBall.enabled);
    }

    [Fact]
    public void ASecondStartRestoresWhatTheFirstSaved()
    {
        Scene s = Play.Found();
        Play.Run(s, "swipe 0 250 0.3", "wait 3.5");
        int n = int.Parse(PlayerPrefs.GetString("DinosUnlocked").Split(',')[1]);

        // Building the Scene directly skips Play.Start, which would point PlayerPrefs at a new
        // empty file; the second scene reads what the first one saved.
        s = new Scene();
        Assert.Equal(9, s.mg.pokeballCount);
        Assert.Equal(1, s.mg.totalIncubator);
        // More than 10 seconds: 11 were waited in Found and 3.5 after the throw.
        Assert.True(float.Parse(s.mg.totalTimeGame) > 10);
        Assert.Same(s.mg.dinos[n], s.mg.buttons[n].GetComponent<Image>().sprite);
    }
}
