/*
 * Runs the brochure scene through xUnit facts, each on a new Scene built right after Engine.Clear.
 * Each fact drives the scene with the same calls the console uses: waits counted in 0.05-second
 * frames, drags, tracking changes and content switches. It then checks animator states, active
 * flags, toggles and current card indexes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BrochureTests
{
    readonly Scene scene;

    public BrochureTests()
    {
        // GameObject.all is static, so without this clear each frame would also run the behaviours
        // of every earlier test's scene.
        Engine.Clear();
        scene = new Scene();
    }

    /// <summary>
    /// A card that has never been told to play gives null here, not "-" as in Describe.
    /// </summary>
    static string[] States(Animator[] cards) => cards.Select(card => card.state).ToArray();

    [Fact]
    public void CarouselMovesRightAndReparksOtherCardsWhenShownAgain()
    {
        // This is the state after the constructor's single frame.
        Assert.Equal(new[] { null, "Offscreen", "Offscreen" }, States(scene.AboutCards));
        // 1.2 seconds is 24 frames of 0.05 seconds.
        scene.Wait(1.2f);
        scene.About.CardRight();
        Assert.Equal(new[] { "ToRight", "FromLeft", "Offscreen" }, States(scene.AboutCards));
        scene.Target.SwitchContentContact();
        scene.Target.SwitchContentAbout();
        // After switching to Contact and back, card 1 is expected to keep FromLeft and the others
        // to be parked Offscreen again.
        Assert.Equal(new[] { "Offscreen", "FromLeft", "Offscreen" }, States(scene.AboutCards));
    }

    [Fact]
    public void CarouselIgnoresSwitchesWithinCoolDownAndWrapsPastBothEnds()
    {
        // This call comes before any Wait, so the test expects it to be ignored and card 0 to
        // stay.
        scene.About.CardRight();
        Assert.Equal(0, scene.About.CurrentCard);
        // In each round the call after 1 second (20 frames) is expected to be ignored and the one
        // after 1.2 seconds (24 frames) to count, so the index moves by one: left from 0 wraps to
        // 2, then 1 and 0, and right from 2 wraps to 0.
        foreach ((bool right, int current) in new[] { (false, 2), (false, 1), (false, 0), (true, 1), (true, 2), (true, 0) })
        {
            scene.Wait(1f);
            scene.About.CardLeft();
            scene.Wait(0.2f);
            if (right)
                scene.About.CardRight();
            else
                scene.About.CardLeft();
            Assert.Equal(current, scene.About.CurrentCard);
        }
    }

    [Fact]
    public void SwipeRightThenLeftMovesTheCards()
    {
        scene.Wait(1.2f);
        // A drag 600 to the right and 50 down is expected to count as a swipe.
        scene.Drag(100, 500, 700, 550);
        Assert.Equal(1, scene.About.CurrentCard);
        scene.Wait(1.2f);
        scene.Drag(700, 500, 100, 450);
        Assert.Equal("FromRight", scene.AboutCards[0].state);
    }

    [Fact]
    public void SwipeIgnoresShortVerticalAndTwoFingerDrags()
    {
        scene.Wait(1.2f);
        // These are a 160-pixel drag, then a 300-pixel drag with 400 vertical, then two fingers
        // with no Moved frame.
        scene.Drag(100, 500, 260, 500);
        scene.Drag(100, 100, 400, 500);
        Scene.Finger(TouchPhase.Began, 100, 500, 2);
        Scene.Finger(TouchPhase.Ended, 700, 500, 2);
        Assert.Equal(0, scene.About.CurrentCard);
    }

    [Fact]
    public void TrackingPlaysIntroOnFindAndResetsAfterFiveSecondsLost()
    {
        scene.Target.SetTracked(true);
        // Finding the target is expected to hide the canvas and start both intro animations.
        Assert.False(scene.TargetCanvas.activeSelf);
        Assert.Equal(new[] { "InitialAnimate", "Anim_clip" }, new[] { scene.Brochure.state, scene.LogoAnim.state });
        scene.Target.SwitchContentContact();
        scene.Target.SetTracked(false);
        Assert.True(scene.TargetCanvas.activeSelf);
        // 5.2 seconds is 104 frames, which is past the five seconds the target stays lost.
        scene.Wait(5.2f);
        Assert.Equal(new[] { "New State", "New State" }, new[] { scene.Brochure.state, scene.LogoAnim.state });
        scene.Target.SetTracked(true);
        Assert.Equal("InitialAnimate", scene.Brochure.state);
        // About is shown again even though Contact was chosen before the target was lost.
        Assert.True(scene.About.gameObject.activeSelf);
    }

    [Fact]
    public void TrackingFoundWithinFiveSecondsKeepsTheView()
    {
        scene.Target.SetTracked(true);
        scene.Target.SwitchContentContact();
        scene.Target.SetTracked(false);
        // This is 80 frames lost, which is under five seconds, so the view is expected to stay as
        // it was.
        scene.Wait(4);
        scene.Target.SetTracked(true);
        scene.Wait(6);
        Assert.Equal("InitialAnimate", scene.Brochure.state);
        Assert.True(scene.Contact.gameObject.activeSelf);
    }

    [Fact]
    public void ContentSwitchShowsOneSetAndPointsSwipeAtIt()
    {
        scene.Target.SwitchContentContact();
        Assert.False(scene.About.gameObject.activeSelf || scene.AboutToggle.isOn);
        Assert.True(scene.Contact.gameObject.activeSelf && scene.ContactToggle.isOn);
        scene.Wait(1.2f);
        // The swipe lands on Contact's cards, which shows that the switch moved the swipe to that
        // set.
        scene.Drag(100, 500, 700, 500);
        Assert.Equal(1, scene.Contact.CurrentCard);

        scene.Target.SwitchContentAbout();
        Assert.True(scene.AboutToggle.isOn && !scene.ContactToggle.isOn);
        // Assert.Same checks that the swipe holds the very About controller, not an equal copy.
        Assert.Same(scene.About, scene.SwipeScript.CC);
    }

    [Fact]
    public void IconPreviewMakesOneImageChildPerSprite()
    {
        GameObject[] icons = scene.Icons.gameObject.transform.children.Select(child => child.gameObject).ToArray();
        Assert.Equal(new[] { "icon0", "icon1", "icon2" }, icons.Select(icon => icon.name));
        // The sprites are expected on the children in the same order as the icons array.
        Assert.Equal(scene.Icons.icons, icons.Select(icon => icon.GetComponent<Image>().sprite));
    }

    [Fact]
    public void LinkClickOpensTheUrlUnchanged()
    {
        var output = new System.IO.StringWriter();
        // OpenURL writes to standard output, so redirecting it here captures the line that gets
        // printed.
        Console.SetOut(output);
        scene.Links.Click("https://example.com/a b?c=d");
        Assert.Equal("OpenURL https://example.com/a b?c=d" + Environment.NewLine, output.ToString());
    }
}
