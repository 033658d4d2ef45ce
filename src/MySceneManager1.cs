using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Timer that loads "Learning_List" once, after waitingTime seconds. loadPending stops a repeat load
/// on later frames.
/// </summary>
public class MySceneManager1 : MonoBehaviour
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
                SceneManager.LoadScene("Learning_List");
            }
        }
    }
}
