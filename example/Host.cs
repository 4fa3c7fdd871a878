// Does the engine's part for the scripts: builds each scene as it would be set up in the editor,
// and runs frames from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>
    /// Every object of the current scene; build clears and refills it on each load, and find and
    /// each see only what add put here.
    /// </summary>
    public static List<GameObject> objects = new List<GameObject>();
    public static bool quit;

    /// <summary>
    /// C# runs this before Host's first static use, so build is hooked to sceneLoaded before Main
    /// or a test calls LoadScene.
    /// </summary>
    static Host(){
        SceneManager.sceneLoaded += build;
        Application.quitting += () => quit = true;
    }

    /// <summary>
    /// Loads scene 0, then runs one command per input line and prints the resulting state, until
    /// input ends or quitting has fired.
    /// </summary>
    static void Main(){
        SceneManager.LoadScene(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null){
            command(line);
            Console.WriteLine(show());
        }
    }

    /// <summary>
    /// Scene 0 gets only the menu; every other index gets the same level layout. The objects end
    /// and pausePanel start inactive, so each skips them, but click still reaches them.
    /// </summary>
    static void build(Scene scene){
        objects.Clear();
        if (scene.buildIndex == 0){
            var menu = add("menu");
            menu.AddComponent<mainMenu>();
            menu.AddComponent<levelsMenu>();
            return;
        }
        var player = add("player");
        // Components are called in the order added, so on the player playerMovement comes before
        // Rigidbody and finishCheck.
        player.AddComponent<playerMovement>().rb = player.AddComponent<Rigidbody>();
        var end = add("end");
        end.AddComponent<endLevelMenu>();
        end.SetActive(false);
        player.AddComponent<finishCheck>().endLevelMenu = end;
        var follow = add("camera").AddComponent<followCamera>();
        follow.player = player.transform;
        follow.offset = new Vector3(0, 5, -10);
        var pausePanel = add("pausePanel");
        pausePanel.SetActive(false);
        add("pause").AddComponent<pauseMenu>().pauseMenuUI = pausePanel;
    }

    static GameObject add(string name){
        var gameObject = new GameObject(name);
        objects.Add(gameObject);
        return gameObject;
    }

    public static GameObject find(string name){
        return objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>
    /// Splits on spaces, dropping empty words; an unknown first word does nothing. Only press and
    /// run advance time, while the other commands act at once.
    /// </summary>
    public static void command(string line){
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words[0]){
            case "hold": Input.heldKeys.Add(words[1]); break;
            case "release": Input.heldKeys.Remove(words[1]); break;
            case "press": Input.keysDown.Add(words[1]); frame(); break;
            case "touch":
            case "leave":
                // This object is never added to objects, so the player sees it only through the
                // Collision.
                var other = new GameObject(words[1]) { tag = words[1] };
                find("player").SendMessage(words[0] == "touch" ? "OnCollisionEnter" : "OnCollisionExit", new Collision { gameObject = other });
                break;
            case "click": find(words[1]).SendMessage(words[2]); break;
            case "run":
                for (int i = 0; i < int.Parse(words[1]); i++){
                    frame();
                }
                break;
        }
    }

    /// <summary>
    /// At timeScale 0 the physics half is skipped but Update still runs, so input can still
    /// unpause. Example: velocity x 4.6 moves the player 4.6 × 0.02 = 0.092 per frame.
    /// </summary>
    static void frame(){
        if (Time.timeScale > 0){
            each("FixedUpdate");
            var player = find("player");
            if (player != null){
                var v = player.GetComponent<Rigidbody>().velocity;
                float step = Time.fixedDeltaTime;
                player.transform.position = player.transform.position + new Vector3(v.x * step, v.y * step, v.z * step);
            }
        }
        each("Update");
        // Cleared after Update so a pressed key counts as down for that one frame.
        Input.keysDown.Clear();
    }

    // A copy, since a call may load another scene.
    static void each(string methodName){
        // After a scene load partway through, the remaining objects of the old scene still get the
        // message.
        foreach (var gameObject in objects.ToArray()){
            if (gameObject.activeSelf){
                gameObject.SendMessage(methodName);
            }
        }
    }

    static string show(){
        var state = $"scene {SceneManager.GetActiveScene().buildIndex} timeScale {Time.timeScale} paused {pauseMenu.gameIsPaused}";
        var player = find("player");
        if (player == null){
            return state;
        }
        return state + $" end {find("end").activeSelf} pausePanel {find("pausePanel").activeSelf}"
            + $" player {player.transform.position} velocity {player.GetComponent<Rigidbody>().velocity}"
            + $" camera {find("camera").transform.position}";
    }
}
