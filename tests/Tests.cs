/*
 * Drives the example's Scene through the same text lines the console reads and checks the scene's
 * objects, the saved values and the scripts' static page and level numbers. The constructor resets
 * the shared static state and builds a fresh Scene, so each test starts like a first launch on the
 * desktop platform; a test switches to Android by setting Application.platform itself. Time starts
 * at zero, so clip end times in the slide test follow from the frame lengths it runs.
 */
using System;
using UnityEngine;
using Xunit;

// One job a test, on the scene that the example builds. The scripts and the stand-in share static
// state, so all tests stay in this one class, which xunit runs one at a time.
public class LevelSelectTests
{
    private readonly Scene scene;

    public LevelSelectTests ()
    {
        // Statics outlive a test instance, so saved values, page and level numbers, platform,
        // requested scene and clock are put back here; Input needs no reset because each frame
        // clears it.
        PlayerPrefs.DeleteAll();
        arrow.portion_no = 0;
        levelno.level_no = 0;
        Application.platform = RuntimePlatform.LinuxPlayer;
        Application.loadedLevelName = null;
        Time.time = 0;
        scene = new Scene();
    }

    private void Run (params string[] lines)
    {
        foreach (string line in lines)
            scene.Run(line);
    }

    [Fact]
    public void OpeningThePageSeedsTheUnlockCountAndFillsEachSlot ()
    {
        // No unlock count is saved beforehand, so the 1 found after start is one that start wrote.
        Run("pref LevelStars1 3", "start");
        Assert.Equal(1, PlayerPrefs.GetInt("Total_unlock_levels"));
        Assert.Equal("1", scene.labels[0].text);
        Assert.Equal("stars3", scene.stars[0].texture.name);
        Assert.False(scene.locks[0].active);
        Assert.Equal("2", scene.labels[1].text);
        Assert.True(scene.locks[1].active);
        Assert.False(scene.labels[1].gameObject.active);
    }

    [Fact]
    public void ArrowsTurnThePageByOneWithinZeroToFour ()
    {
        // With 20 unlocked, page 1 holds levels 17 to 32: slot 4 is level 20 and open, slot 5 is
        // level 21, locked with an empty label.
        Run("pref Total_unlock_levels 20", "start", "mouse up next");
        Assert.Equal(1, arrow.portion_no);
        Assert.Equal("page2", scene.page.texture.name);
        Assert.Equal("20", scene.labels[3].text);
        Assert.False(scene.locks[3].active);
        Assert.True(scene.locks[4].active);
        Assert.Equal("", scene.labels[4].text);

        // Two steps back from page 1 stop at 0.
        Run("mouse up back", "mouse up back");
        Assert.Equal(0, arrow.portion_no);
        Assert.Equal("page1", scene.page.texture.name);

        arrow.portion_no = 4;
        Run("mouse up next");
        Assert.Equal(4, arrow.portion_no);
        // Back is refused while the arrow's status is an in-animation, even on page 4.
        Run("status back r_animation_in", "mouse up back");
        Assert.Equal(4, arrow.portion_no);

        // On Android the touch goes through Update and the simulated mouse release is ignored.
        Application.platform = RuntimePlatform.Android;
        Run("status back idle", "touch ended back");
        Assert.Equal(3, arrow.portion_no);
        Assert.Equal("page4", scene.page.texture.name);
    }

    [Fact]
    public void MouseOverShowsThePressedPictureAndClicksOnlyWhenSoundIsOne ()
    {
        Run("start", "mouse enter next");
        Assert.Equal("next_pressed", scene.next.guiTexture.texture.name);
        Run("mouse exit next", "mouse enter 1");
        Assert.Equal("next", scene.next.guiTexture.texture.name);
        Assert.Equal("level_pressed", scene.buttons[0].btn_gui.texture.name);
        Assert.False(scene.click.isPlaying);
        Run("mouse exit 1", "pref sound 1", "mouse enter 1");
        Assert.True(scene.click.isPlaying);
    }

    [Fact]
    public void TouchShowsThePressedPictureUntilItEnds ()
    {
        Application.platform = RuntimePlatform.Android;
        Run("pref sound 1", "start", "touch began next");
        Assert.Equal("next_pressed", scene.next.guiTexture.texture.name);
        Assert.True(scene.click.isPlaying);
        Run("touch began 1");
        Assert.Equal("level_pressed", scene.buttons[0].btn_gui.texture.name);
        Run("touch ended next", "touch ended 1");
        Assert.Equal("next", scene.next.guiTexture.texture.name);
        Assert.Equal("level", scene.buttons[0].btn_gui.texture.name);
    }

    [Fact]
    public void EscapeLoadsTheMainMenuOnAndroidThroughTheNextArrowOnly ()
    {
        Run("start", "key escape");
        Assert.Null(Application.loadedLevelName);
        Application.platform = RuntimePlatform.Android;
        scene.next.gameObject.active = false;
        Run("key escape");
        Assert.Null(Application.loadedLevelName);
        scene.next.gameObject.active = true;
        Run("key escape");
        Assert.Equal("mainmenu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("l")]
    [InlineData("r")]
    public void SlideRebuildsThePageOnceTheOutClipEndsThenPlaysTheInClip (string side)
    {
        Run("pref Total_unlock_levels 20", "start");
        arrow.portion_no = 1;
        scene.window.animation.Play("selection_" + side + "_out");
        // The out clip began at time 0 and lasts 1 second: after 0.5 seconds it still plays and
        // page 0 stays; at 1.1 it has ended, so page 1 is drawn (slot 1 shows 17) and the in clip
        // runs to 2.1.
        Run("status next " + side + "_animation_out", "frame 0.5");
        Assert.Equal("1", scene.labels[0].text);
        Run("frame 0.6");
        Assert.Equal("17", scene.labels[0].text);
        Assert.True(scene.locks[4].active);
        Assert.True(scene.window.animation.IsPlaying("selection_" + side + "_in"));
        Assert.Equal(Enum.Parse<Animation_status>(side + "_animation_in"), scene.next.animation_Status);
        // Time reaches 2.1, the in clip's end, so the arrow goes back to idle.
        Run("frame 1");
        Assert.Equal(Animation_status.idle, scene.next.animation_Status);
    }

    [Fact]
    public void LevelButtonOpensOnlyAnUnlockedLevelOfItsPage ()
    {
        // First launch: Unity may start a button before the arrows seed the unlock count.
        scene.buttons[0].Start();
        Run("mouse up 1");
        Assert.Equal("final 26", Application.loadedLevelName);
        Application.loadedLevelName = null;
        scene.loading.active = false;

        Run("pref Total_unlock_levels 20", "start");
        arrow.portion_no = 1;
        // Page 1, slot 5 is level 21, beyond the 20 unlocked, so nothing loads; slot 4 is level 20
        // and opens.
        Run("mouse up 5");
        Assert.Equal(21, levelno.level_no);
        Assert.False(scene.loading.active);
        Assert.Null(Application.loadedLevelName);
        Run("mouse up 4");
        Assert.True(scene.loading.active);
        Assert.Equal("final 26", Application.loadedLevelName);
    }

    [Fact]
    public void SpinnerTurnsThirtyDegreesASecondAboutY ()
    {
        Run("frame 0.5", "frame 1");
        // Half a second then one second: 1.5 × 30 = 45 degrees, checked to three decimals.
        Assert.Equal(45, scene.spinner.transform.eulerAngles.y, 3);
    }
}
