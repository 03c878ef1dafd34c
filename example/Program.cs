// Starts the game as the engine would, on the engine stand-in: the main menu, its Motion entry,
// then a dasher spawned in the paused MotionScene and a second of play.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene("MainMenu");
EngineHost.RunFrames();
Console.WriteLine("MainMenu loaded");

GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MainMenuManager>().LoadMotionScene();
MotionSceneManager manager = null;
while (manager == null) {
    EngineHost.RunFrames();
    manager = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MotionSceneManager>();
}
EngineHost.RunFrames();
Console.WriteLine($"MotionScene opened, paused: {manager.gamePaused}, time scale {Time.timeScale}");

manager.spawnDasher(manager.squareSloid);
EngineHost.RunFrames();
GameObject dasher = GameObject.FindGameObjectWithTag("Dasher");
Console.WriteLine($"Dasher spawned at {dasher.transform.position}");

manager.PlayPause(true);
EngineHost.RunFrames((int)(1 / EngineHost.FrameSeconds));
Console.WriteLine($"After one second of play, dasher at {dasher.transform.position}");
