/*
 * Drives the game through Host.command, as Main would, and checks scenes, velocities, positions
 * and panels through Host.find and the stub's statics. xUnit makes a new instance per test, so the
 * constructor resets the shared state and reloads the menu each time, and level jumps straight to
 * a built level. The stub has no gravity and a fixed step, so velocities change only by the game's
 * own pushes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// One class: the engine's state is static, so these tests must not run in parallel.
public class GameTests
{
    /// <summary>
    /// Equals the stub's Time.fixedDeltaTime, which the expected velocities are built from.
    /// </summary>
    const float step = 0.02f;

    /// <summary>
    /// Touching Host.quit first runs Host's static constructor, so the scene is built on this
    /// LoadScene.
    /// </summary>
    public GameTests(){
        Host.quit = false;
        Time.timeScale = 1f;
        pauseMenu.gameIsPaused = false;
        Input.heldKeys.Clear();
        SceneManager.LoadScene(0);
    }

    static void play(params string[] lines){
        foreach (var line in lines){
            Host.command(line);
        }
    }

    static int scene => SceneManager.GetActiveScene().buildIndex;
    static Vector3 velocity => Host.find("player").GetComponent<Rigidbody>().velocity;
    static bool active(string name) => Host.find(name).activeSelf;

    static void level(int index){
        SceneManager.LoadScene(index);
    }

    [Fact]
    public void LevelSelectLoadsEachLevel(){
        // The menu is reloaded each time since each click leaves it.
        for (int n = 1; n <= 5; n++){
            SceneManager.LoadScene(0);
            play("click menu PlayLevel" + n);
            Assert.Equal(n, scene);
        }
    }

    [Fact]
    public void ExitPrintsItsLineAndQuits(){
        var output = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(output);
        play("click menu ExitGame");
        System.Console.SetOut(console);
        Assert.Equal("вы вышли из игры", output.ToString().Trim());
        Assert.True(Host.quit);
    }

    [Theory]
    [InlineData("d", -1, 0)]
    [InlineData("a", 1, 0)]
    [InlineData("w", 0, -1)]
    [InlineData("s", 0, 1)]
    public void EachKeyPushesAlongItsAxis(string key, float x, float z){
        level(1);
        // Update reads the key after the physics step, so the push comes on the second frame.
        play("hold " + key, "run 2");
        // 230 × 0.02 × 0.02 = 0.092, so d expects x = -0.092 and w expects z = -0.092.
        float push = 230f * step * step;
        Assert.Equal(x * push, velocity.x, 4);
        Assert.Equal(z * push, velocity.z, 4);
        Assert.Equal(0f, velocity.y);
    }

    [Fact]
    public void JumpOnlyFromTheFloorAndOncePerPress(){
        level(1);
        play("press space", "run 1");
        Assert.Equal(0f, velocity.y);
        play("touch Floor", "press space", "run 2");
        Assert.Equal(5f, velocity.y);
        // Leaving one of two floors still leaves the player on the floor.
        play("touch Floor", "leave Floor", "press space", "run 1");
        // Nothing in the stub pulls velocity back, so the second jump adds to the first: 5 + 5 =
        // 10.
        Assert.Equal(10f, velocity.y);
    }

    [Fact]
    public void BoostPadsActWhileTouched(){
        level(1);
        play("touch speedBoost", "hold d", "run 2");
        // -500 × 0.0004 = -0.2.
        Assert.Equal(-500f * step * step, velocity.x, 4);
        // The next physics step still has the boost; Update reverts it.
        play("leave speedBoost", "run 1", "release d", "run 1");
        // Two boosted pushes and one plain one: (-1000 - 230) × 0.0004 = -0.492.
        Assert.Equal((-2 * 500f - 230f) * step * step, velocity.x, 4);
        play("touch Floor", "touch jumpBoost", "press space", "run 1");
        // y goes from 0 to 10 with jumpBoost, then from 10 to 15 with a plain jump after leaving
        // it.
        Assert.Equal(10f, velocity.y);
        play("leave jumpBoost", "press space", "run 1");
        Assert.Equal(15f, velocity.y);
    }

    [Theory]
    [InlineData("impulseUp", 0, 1)]
    [InlineData("impulseBack", 1, 0)]
    [InlineData("impulseForward", -1, 0)]
    public void ImpulsePadsPushEveryStepUntilLeft(string pad, float x, float y){
        level(1);
        play("touch " + pad, "run 2", "leave " + pad, "run 1");
        // No precision argument, so the pushes must sum to exactly 22 on the one axis.
        Assert.Equal(x * 22f, velocity.x);
        Assert.Equal(y * 22f, velocity.y);
    }

    [Fact]
    public void DeathReloadsTheLevel(){
        level(3);
        play("hold a", "run 5", "touch death");
        Assert.Equal(3, scene);
        // The reload builds a new player at the origin, and find returns it since objects was
        // refilled.
        Assert.Equal(0f, Host.find("player").transform.position.x);
    }

    [Fact]
    public void FinishShowsEndPanelAndStopsTime(){
        level(1);
        // touch runs no frame, so the panel and timeScale change during the collision message
        // itself.
        play("touch Finish");
        Assert.True(active("end"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void EndLevelMenuLoadsNextOrMenuAndRestoresTime(){
        level(2);
        play("touch Finish", "click end nextLevel");
        Assert.Equal(3, scene);
        Assert.Equal(1f, Time.timeScale);
        play("touch Finish", "click end menu");
        Assert.Equal(0, scene);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CameraKeepsItsOffset(){
        level(1);
        play("hold a", "run 5");
        var player = Host.find("player").transform.position;
        var camera = Host.find("camera").transform.position;
        Assert.True(player.x > 0);
        // Vector3 has no Equals override, so this compares all three floats exactly.
        Assert.Equal(player + new Vector3(0, 5, -10), camera);
    }

    static void paused(bool value){
        Assert.Equal(value, active("pausePanel"));
        Assert.Equal(value, pauseMenu.gameIsPaused);
        Assert.Equal(value ? 0f : 1f, Time.timeScale);
    }

    [Fact]
    public void EscapePausesAndResumesAndPanelButtonsWork(){
        level(1);
        // press runs one frame; Host still calls Update at timeScale 0, which is what lets the
        // second escape resume.
        play("press escape");
        paused(true);
        play("press escape");
        paused(false);
        play("press escape", "click pause Continue");
        paused(false);
        play("press escape", "click pause menu");
        Assert.Equal(0, scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(pauseMenu.gameIsPaused);
    }
}
