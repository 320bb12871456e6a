/*
 * Shows the average frame rate in a UI Text, refreshed every updateInterval seconds, and sets the
 * target frame rate to 60.
 */
using UnityEngine;


using UnityEngine.UI;

public class CSharpFPS : MonoBehaviour
{
    private Text fps;

    public float updateInterval = 0.5F;
    private float accum = 0;
    private float frames = 0;
    private float timeleft;
    void Start()
    {
        fps = GetComponent<Text>();
        // Without a Text component, the script disables itself so Update never runs.
        if (!fps)
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
            return;
        }
        Application.targetFrameRate = 60;
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Scaled deltaTime is real time times timeScale, so this ratio is the unscaled rate;
        // frames of 0.02 seconds each add 50 and average 50.00.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        if (timeleft <= 0.0)
        {
            fps.text = "FPS = " + (accum / frames).ToString("f2");
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
