/*
 * Tests drive whole Unity scenes through the GameTest base: each test loads a scene, advances it
 * with scripted Run commands such as "wait" or "click Object Method", and then checks scene names,
 * object activity and component state. Within one test the stored first-run data persists across
 * Load calls, which the Intro test relies on when it loads the scene twice.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void LoadingSceneLoadsGamePlay()
    {
        Load("LoadingScene");
        Run("wait 0.2");
        Assert.Equal("LoadingScene", Host.SceneName);
        // The two waits total 0.4 s; the switch to GamePlay must fall between 0.2 s and 0.4 s.
        Run("wait 0.2");
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void IntroShowsSkipAfterTheFirstRunAndItsBarLoadsGamePlayAtEightTenths()
    {
        Load("Intro");
        Assert.False(Active("SkipButton"));
        Assert.Equal(PlayState.Paused, Get<PlayableDirector>("Timeline").state);
        Run("click LevelLoader LoadScene", "wait 0.5");
        Assert.True(Active("IntroLoadingPanel"));
        // After 0.5 s the bar is expected to be roughly a quarter full.
        Assert.InRange(Get<Image>("IntroLoadingBar").fillAmount, 0.2f, 0.3f);
        Run("wait 1.2");
        Assert.Equal("GamePlay", Host.SceneName);
        Assert.Equal(1, Data.GetFirestTimeRun());

        // The second load sees the run count stored above, so the skip button is now shown.
        Load("Intro");
        Assert.True(Active("SkipButton"));
        Run("click SkipButtonControl LoadScene");
        Assert.False(Active("SkipButton"));
        Run("wait 1.7");
        Assert.Equal("GamePlay", Host.SceneName);
    }

    [Fact]
    public void IntroTypesItsStoryFadesAndDetachesTheVideo()
    {
        Load("Intro");
        // The story appears one character at a time, so only "O" is visible on load and "One"
        // after 0.1 s.
        Assert.Equal("O", Get<Text>("Story").text);
        Run("wait 0.1");
        Assert.Equal("One", Get<Text>("Story").text);
        Run("wait 2");
        Assert.Equal("One city. One chance.", Get<Text>("Story").text);

        // A null parent means StartVideo was moved to the scene root.
        Assert.Null(Find("StartVideo").transform.parent);

        var fade = Get<FadeInFadeOut>("Fade");
        Assert.Equal(0, fade.whiteScreen.canvasRenderer.GetAlpha());
        fade.FadeIn();
        Run("wait 0.5");
        // A fade takes about one second, so alpha is near the midpoint after 0.5 s.
        Assert.InRange(fade.whiteScreen.canvasRenderer.GetAlpha(), 0.4f, 0.6f);
        Run("wait 0.6");
        Assert.Equal(1, fade.whiteScreen.canvasRenderer.GetAlpha());
        fade.FadeOut();
        Run("wait 1.1");
        Assert.Equal(0, fade.whiteScreen.canvasRenderer.GetAlpha());
    }

    [Fact]
    public void TheLoadingBackdropFillsTheViewAndCloudsDriftAndComeBack()
    {
        Load("LoadingScene");
        GameObject[] clouds = Host.ActiveObjects().Where(g => g.GetComponent<CloudScript>() != null).ToArray();
        Assert.Equal(6, clouds.Length);
        Assert.All(clouds, c => Assert.Equal(15, c.transform.position.x, 3));
        Assert.All(clouds, c => Assert.InRange(c.transform.position.y, 2, 4));

        // This is the width of a view 10 units tall at the screen's aspect; at 1920x1080 it is
        // about 17.78, so the background's x scale is about 4.44.
        float viewWidth = 10f / Screen.height * Screen.width;
        Assert.Equal(new Vector3(viewWidth / 4, 10f / 2, 1), Find("Background").transform.localScale);
        Assert.Equal(new Vector3(1, 4, 1), Find("Sky").transform.localScale);
        Assert.Equal(new Vector3(viewWidth / 4, 1, 1), Find("Road").transform.localScale);

        Run("wait 0.1");
        Assert.All(clouds, c => Assert.InRange(c.GetComponent<Rigidbody2D>().velocity.x, -3, 0));
        Transform car = Find("LoadingCar").transform;
        Assert.Equal(4.6f, car.position.x, 3);
        car.position = new Vector3(-3.95f, -3, 0);
        Run("wait 0.06");
        // In 0.06 s the car moves 0.1 units to the right.
        Assert.Equal(-3.85f, car.position.x, 3);

        clouds[0].transform.position = new Vector3(-15, 3, 0);
        Run("wait 0.04");
        // A destroyed Unity object compares equal to null only through Unity's == operator, so
        // Assert.Null would not detect it.
        Assert.True(clouds[0] == null);
        // The count stays at six, so a replacement cloud was spawned.
        Assert.Equal(6, Host.ActiveObjects().Count(g => g.GetComponent<CloudScript>() != null));
    }

    [Fact]
    public void SystemMemoryManagerPicksTheQualityForThisMachine()
    {
        // Starting from level 0 ensures that any other level was set by the scene's manager.
        QualitySettings.SetQualityLevel(0, true);
        Load("MainMenu");
        int memory = SystemInfo.systemMemorySize;
        Assert.True(memory > 0);
        // For example, 2000 MB falls in the second band and expects level 1.
        Assert.Equal(memory <= 1500 ? 0 : memory <= 2048 ? 1 : 2, QualitySettings.GetQualityLevel());
    }
}
