using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds counters and the timer display fields; only PauseGame acts here.
/// </summary>
public class CounterBlocks : MonoBehaviour {

    public enum TimeFormat {

        Timer,
        Countdown
    }
    public TimeFormat timeFormat;

    public Text redsCounter;
    public Text bluesCounter;
    public Text timer;

    float elapsedTime;
    public float remainingTime;


    public int redsNum;
    public int bluesNum;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }


    public void PauseGame() {

        // A timeScale of 0 stops physics and deltaTime-based motion until something sets it again.
        Time.timeScale = 0;
    }
}
