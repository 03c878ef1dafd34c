/*
 * Checks that each of the main menu's three loading entries, called on the camera's
 * MainMenuManager, leaves a MotionSceneManager on the main camera.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests {
    [Fact]
    public void EachMenuEntryLoadsTheMotionScene() {
        foreach (Action<MainMenuManager> entry in new Action<MainMenuManager>[] { m => m.LoadMotionScene(), m => m.LoadRaceScene(), m => m.LoadChallengeScene() }) {
            // Each entry starts from a cleared, freshly loaded menu so one load cannot leak into
            // the next.
            EngineHost.Clear();
            Scenes.Register();
            SceneManager.LoadScene("MainMenu");
            EngineHost.RunFrames();
            entry(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MainMenuManager>());
            EngineHost.RunFrames();
            Assert.NotNull(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<MotionSceneManager>());
        }
    }
}
