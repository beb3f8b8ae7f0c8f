/*
 * Tests the game by building a GameScene for a mode and driving it only through text commands sent
 * to Do: "wait" seconds, "swipe" x1 y1 x2 y2 over a duration, "hit" an object by name, "click" a
 * screen point and "key". Each command returns the rendered output (labels, buttons, sounds and
 * screen), which the tests search as text. The tests also read static game state, such as
 * GameController.score and ModeController.playgame, and PlayerPrefs. Most tests start from
 * Playing, which seeds the random generator and runs past the countdown, so each test begins with
 * a ball ready to kick.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test builds the example's scene and drives it with the example's commands.
public class GameTests
{
    /// <summary>
    /// Waits 4.1 seconds because the countdown test shows play still off at 3.02 seconds and on at
    /// 4.02. The device flag selects finger input instead of the mouse.
    /// </summary>
    static GameScene Playing(string mode, bool device = false)
    {
        // A fixed seed, so the first ball's wind is strong enough to curve it.
        UnityEngine.Random.InitState(3);
        GameScene scene = new GameScene(mode, device);
        scene.Do("wait 4.1");
        return scene;
    }

    /// <summary>
    /// Reads the current ball on every call, since a hit or a miss replaces the ball in soccerBall.
    /// </summary>
    static Vector3 Velocity(GameScene scene)
    {
        return scene.controller.soccerBall.GetComponent<Rigidbody>().velocity;
    }

    [Fact]
    public void RoundStartsWithCountdownThenPlay()
    {
        // Built directly rather than through Playing, so the countdown can be checked from its
        // very first frame.
        GameScene scene = new GameScene("TimeAttackMode", false);
        string first = scene.Do("wait 0.02");
        Assert.Contains("timeGoTex0", first);
        Assert.Contains("sounds: startCroudSound, shortWhistle\n", first);
        Assert.Null(scene.controller.soccerBall);
        Assert.Contains("timeGoTex1", scene.Do("wait 1"));
        Assert.NotNull(scene.controller.soccerBall);
        Assert.Contains("sounds: shortWhistle\n", scene.Do("wait 1"));
        string last = scene.Do("wait 1");
        Assert.Contains("timeGoTex3", last);
        Assert.Contains("sounds: longWhistle\n", last);
        // The go picture and the long whistle come one step before play actually begins.
        Assert.False(ModeController.playgame);
        string play = scene.Do("wait 1");
        Assert.True(ModeController.playgame);
        Assert.DoesNotContain("timeGoTex", play);
        Assert.Contains("Label \"Time: 60\"", play);
        // Exactly one of the three pickups is shown when play starts, and it sits at z 54.5.
        GameObject[] shown = new[] { scene.controller.clok, scene.controller.small_target, scene.controller.med_target }.Where(o => o.activeSelf).ToArray();
        Assert.Single(shown);
        Assert.Equal(54.5f, shown[0].transform.position.z);

        scene = new GameScene("TargetMode", false);
        // The music setting is stored after the scene is built but before its first frame, and it
        // still mutes the background music and silences the crowd sound.
        PlayerPrefs.SetString(Constants.MUSIC, "OFF");
        Assert.DoesNotContain("startCroudSound", scene.Do("wait 0.02"));
        Assert.True(GameObject.Find("BgMusic").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void SwipeUpKicksOnceAlongTheArrowWithWind()
    {
        GameScene scene = Playing("TimeAttackMode");
        // Swiping 200 px right and 300 px up makes the expected sideways-to-forward ratio 200/300,
        // about 0.667. The ball has no forward speed right after the swipe, because the push only
        // lands once the player reaches the ball about a second later.
        Assert.Contains("sounds: kick", scene.Do("swipe 640 100 840 400 0.2"));
        Assert.Equal(0, Velocity(scene).z);
        scene.Do("wait 1");
        Assert.Equal(scene.controller.soccerBall.position, scene.player.transform.position);
        Vector3 pushed = Velocity(scene);
        Assert.Equal(200f / 300, pushed.x / pushed.z, 3);
        Assert.Equal(0.1f * 240, pushed.y, 2);
        Assert.Equal(1, PlayerPrefs.GetInt("time_attack_mode"));
        scene.Do("wait 1");
        Vector3 curved = Velocity(scene);
        // The seeded wind bends the sideways speed during the next second and sets the ball
        // spinning.
        Assert.NotEqual(pushed.x, curved.x);
        Assert.True(scene.controller.soccerBall.GetComponent<RotateAround>().enabled);
        Quaternion spin = scene.controller.soccerBall.rotation;
        scene.Do("wait 0.02");
        Assert.NotEqual(spin, scene.controller.soccerBall.rotation);
        // A second swipe on the same ball neither kicks nor changes its speed.
        Assert.DoesNotContain("kick", scene.Do("swipe 640 100 640 400 0.2"));
        scene.Do("wait 1.5");
        Assert.Equal(curved, Velocity(scene));
    }

    /// <summary>
    /// In order, the swipes start too far left at x 300, last 3.1 seconds, cover only 70 px, or go
    /// downward.
    /// </summary>
    [Theory]
    [InlineData("swipe 300 100 300 400 0.2")]
    [InlineData("swipe 640 100 640 400 3.1")]
    [InlineData("swipe 640 100 640 170 0.2")]
    [InlineData("swipe 640 250 640 50 0.2")]
    public void SwipeOutsideSlowShortOrDownDoesNotKick(string swipe)
    {
        GameScene scene = Playing("TargetMode");
        string output = scene.Do(swipe) + scene.Do("wait 1.5");
        Assert.DoesNotContain("kick", output);
        Assert.Equal(Vector3.zero, Velocity(scene));
    }

    [Fact]
    public void FingerOnADeviceKicks()
    {
        GameScene scene = Playing("RandomMode", true);
        Assert.Contains("sounds: kick", scene.Do("swipe 640 100 640 400 0.2"));
        scene.Do("wait 1");
        Assert.True(Velocity(scene).z > 0);
    }

    [Theory]
    [InlineData("TargetMode", "target", 100)]
    [InlineData("TargetMode", "med_target", 500)]
    [InlineData("TargetMode", "small_target", 1000)]
    [InlineData("RandomMode", "plus_ten", 10)]
    public void HitScoresOnceAndBringsANewBall(string mode, string name, int points)
    {
        GameScene scene = Playing(mode);
        // Turns every spawn point to 30 degrees, so the final check can show that the camera takes
        // its yaw from the new ball's spawn point.
        foreach (Transform p in scene.controller.spawnPoints)
            p.eulerAngles = new Vector3(0, 30, 0);
        scene.Do("swipe 640 100 640 400 0.2");
        scene.Do("wait 1.1");
        Transform kicked = scene.controller.soccerBall;
        Assert.Contains("Label \"Score: " + points + "\"", scene.Do("hit " + name));
        scene.Do("wait 1");
        Assert.Equal(points, GameController.score);
        Transform ball = scene.controller.soccerBall;
        Assert.NotEqual(kicked, ball);
        // The new ball sits on one of the spawn points, with the camera at the same x and 7.5
        // units lower in z.
        Assert.Contains(scene.controller.spawnPoints, p => p.position.Equals(ball.position));
        Vector3 camera = scene.controller.transform.position;
        Assert.Equal(ball.position.x, camera.x);
        Assert.Equal(ball.position.z - 7.5f, camera.z, 3);
        Assert.Equal(30, scene.controller.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void MissBringsANewBallAfterThreeSeconds()
    {
        GameScene scene = Playing("TargetMode");
        Transform kicked = scene.controller.soccerBall;
        // A miss before any kick changes nothing, even after 4 seconds.
        scene.Do("hit ground");
        scene.Do("wait 4");
        Assert.Equal(kicked, scene.controller.soccerBall);
        scene.Do("swipe 640 100 640 400 0.2");
        scene.Do("wait 1.1");
        scene.Do("hit ground");
        // After a kick, a miss brings the new ball somewhere between 2.9 and 3.1 seconds later and
        // scores nothing.
        scene.Do("wait 2.9");
        Assert.Equal(kicked, scene.controller.soccerBall);
        scene.Do("wait 0.2");
        Assert.NotEqual(kicked, scene.controller.soccerBall);
        Assert.Equal(0, GameController.score);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        GameScene scene = Playing("TimeAttackMode");
        // Pausing plays a sound, clears the screen and stores "true" under "uadd"; while paused,
        // swipes are ignored and the clock stands still.
        string paused = scene.Do("key escape");
        Assert.Contains("sounds: gpause", paused);
        Assert.Contains("screen: \n", paused);
        Assert.Equal("true", PlayerPrefs.GetString("uadd"));
        float held = scene.modeController.timeLeft;
        scene.Do("swipe 640 100 640 400 0.2");
        scene.Do("wait 1.5");
        Assert.Equal(Vector3.zero, Velocity(scene));
        Assert.Equal(held, scene.modeController.timeLeft);
        Assert.Contains("wind_", scene.Do("key escape"));
        scene.Do("wait 1");
        Assert.True(scene.modeController.timeLeft < held - 0.9f);
    }

    [Fact]
    public void TimeAttackEndsWhenTheClockRunsOut()
    {
        GameScene scene = Playing("TimeAttackMode");
        float before = scene.modeController.timeLeft;
        scene.Do("hit clok");
        // The clock pickup adds 10 seconds, and the expected time also allows for 0.02 seconds of
        // play.
        Assert.Equal(before + 10 - 0.02f, scene.modeController.timeLeft, 3);
        scene.Do("wait 70");
        Assert.True(ModeController.isGameOver);
        // Once the game is over, a swipe only shows the game-over panel, and escape no longer
        // pauses.
        Assert.Contains("GameOverPanel", scene.Do("swipe 640 100 640 400 0.2"));
        scene.Do("key escape");
        Assert.False(ModeController.isGamePaused);
        scene.Do("wait 1.5");
        Assert.Equal(Vector3.zero, Velocity(scene));
    }

    [Fact]
    public void ReplayRepeatsTheStoredShotAndScoresNothing()
    {
        GameScene scene = Playing("TargetMode");
        scene.Do("swipe 640 100 640 400 0.2");
        Vector3 kickPoint = scene.controller.soccerBall.position;
        scene.Do("wait 1");
        Vector3 pushed = Velocity(scene);
        scene.Do("wait 1.5");
        Vector3 shot = Velocity(scene);
        // The shot's velocity is captured twice, at the push and 1.5 seconds later, so the replay
        // can be compared against both.
        Assert.Contains("Button replay_btn", scene.Do("hit target"));
        scene.Do("click 1212 732");
        Assert.True(GameController.showReplyCams);
        // The first click opens the replay cameras and the second picks one. The ball then jumps
        // back to where it was kicked.
        string picked = scene.Do("click 420 330");
        Assert.Contains("Button \"\" at 360,450", picked);
        Assert.Contains("replay_small", picked);
        Assert.Equal(kickPoint, scene.controller.soccerBall.position);
        // The replayed push needs 2 seconds to match, instead of 1 for the live kick.
        scene.Do("wait 2");
        Assert.Equal(pushed, Velocity(scene));
        scene.Do("wait 1.5");
        Assert.Equal(shot.x, Velocity(scene).x, 3);
        scene.Do("hit small_target");
        // The score stays at the 100 from the live target hit, because the replay's hit scores
        // nothing, and replay mode ends.
        Assert.Equal(100, GameController.score);
        Assert.False(GameController.isreplay);
    }

    [Theory]
    [InlineData(gameMode.Player, 0, "wind_left at 1132")]
    [InlineData(gameMode.Player, 1, "wind_rite at 20")]
    [InlineData(gameMode.Keeper, 0, "wind_rite at 20")]
    [InlineData(gameMode.Keeper, 1, "wind_left at 1132")]
    public void WindShowsItsSideAndTwoDecimals(gameMode mode, int swingType, string arrow)
    {
        GameScene scene = Playing("TargetMode");
        scene.controller.Mode = mode;
        // Sets the private wind fields by reflection so that the wind's direction and strength are
        // fixed. The keeper mode shows the arrow on the opposite side from player mode.
        typeof(GameController).GetField("swingType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scene.controller, swingType);
        typeof(GameController).GetField("swingFactor", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scene.controller, 1.0625f);
        string screen = scene.Do("wait 0.02");
        Assert.Contains(arrow, screen);
        // A factor of 1.0625 is shown with two decimals, as 1.06.
        Assert.Contains("Label \"1.06\"", screen);
    }

    [Fact]
    public void CammoveTakesTheCameraToTheGoalInTwoSeconds()
    {
        // Not started through Playing, so the camera moves from the scene's initial position.
        GameScene scene = new GameScene("TargetMode", false);
        scene.controller.cammove(5);
        scene.Do("wait 1");
        // The move runs evenly over two seconds, so after one second x is halfway, at 2.5.
        Assert.Equal(2.5f, scene.controller.transform.position.x, 1);
        scene.Do("wait 1.1");
        Assert.Equal(new Vector3(5, 2.860605f, 45), scene.controller.transform.position);
    }
}
