using UnityEngine;
using UnityEngine.SceneManagement;
public class MainMenuManager : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }


    /// <summary>
    /// All three menu entries load the same scene; that scene must be in the build settings under
    /// this name.
    /// </summary>
    public void LoadMotionScene() {

        SceneManager.LoadScene("MotionScene");
    }

    public void LoadRaceScene() {

        SceneManager.LoadScene("MotionScene");

    }

    public void LoadChallengeScene() {


        SceneManager.LoadScene("MotionScene");

    }
}
