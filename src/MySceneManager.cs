using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Splash timer: after waitingTime seconds it loads the "Front1" scene once. loadPending stops a
/// repeat load on the frames before the switch.
/// </summary>
public class MySceneManager : MonoBehaviour
{
    private float timer;
    private int waitingTime;
    private int loadPending;

    void Start()
    {
        timer = 0f;
        waitingTime = 5;
        loadPending = 1;
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer > waitingTime)
        {
            if (loadPending == 1)
            {
                loadPending = 0;
                SceneManager.LoadScene("Front1");
            }
        }
    }
}
