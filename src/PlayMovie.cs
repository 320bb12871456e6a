/*
 * Plays a full-screen handheld video once when the object starts.
 */
using UnityEngine;

public class PlayMovie : MonoBehaviour
{
    void Start()
    {
        // Black background, full user controls, and scaling that fills the screen.
        Handheld.PlayFullScreenMovie("TestVideo.mp4", Color.black, FullScreenMovieControlMode.Full, FullScreenMovieScalingMode.Fill);
    }

    void Update()
    {

    }
}
