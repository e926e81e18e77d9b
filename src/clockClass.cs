/*
 * Runs a sped-up clock each time it is enabled, then loads the next scene. In the "start" state,
 * each frame advances a simulated time at 1200 times real speed and turns the three hands to
 * match. After two simulated hours it stops the ticking sound, shows a message and switches to
 * "done". That state waits two real seconds, then clears the state and loads nextSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class clockClass : MonoBehaviour {

    public instructionsTextClass instructionsText;

    GameObject hoursObj;
    GameObject minutesObj;
    GameObject secondsObj;

    public string nextSceneName;

    string state;

    float currentTime;

    void OnEnable()
    {
        if (string.IsNullOrEmpty(nextSceneName))
        {
            nextSceneName = "chocolateDecorateScene";
        }

        state = "start";
        currentTime = 0;

        // The hands are found by child index 1 to 3, so the child order in the hierarchy must
        // match; child 0 is not read.
        hoursObj = transform.GetChild(1).gameObject;
        minutesObj = transform.GetChild(2).gameObject;
        secondsObj = transform.GetChild(3).gameObject;

        GetComponent<AudioSource>().Play();
    }

	void Update()
    {
        if (state == "start")
        {
            // Undoing the old angle and then applying the new one turns each hand by one frame's
            // step; at 60 fps currentTime grows 20 simulated seconds a frame, so the second hand
            // turns 120 degrees per frame.
            hoursObj.transform.Rotate(Vector3.forward * 360 * currentTime / (12 * 3600));
            minutesObj.transform.Rotate(Vector3.forward * 360 * currentTime / (1 * 3600));
            secondsObj.transform.Rotate(Vector3.forward * 360 * currentTime / 60);

            currentTime += Time.deltaTime * 1200f;

            hoursObj.transform.Rotate(Vector3.back * 360 * currentTime / (12 * 3600));
            minutesObj.transform.Rotate(Vector3.back * 360 * currentTime / (1 * 3600));
            secondsObj.transform.Rotate(Vector3.back * 360 * currentTime / 60);

            // Two simulated hours (7200 s) at 1200x take 6 real seconds, by which point the hour
            // hand has turned 60 degrees and the minute hand 720.
            if (currentTime > 2 * 3600)
            {
                GetComponent<AudioSource>().Stop();

                currentTime = 0;
                state = "done";

                instructionsText.changeText("Well Done!");
            }
        }
        else if (state == "done")
        {
            currentTime += Time.deltaTime;

            if (currentTime >= 2)
            {
                // Clearing the state stops both branches, so LoadScene is requested only once.
                state = string.Empty;
                SceneManager.LoadScene(nextSceneName);
            }
        }
    }
}
