using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// Timer that loads "Learning_List" once, after waitingTime seconds. fflage stops a repeat load on
/// later frames.
/// </summary>
public class MySceneManager1 : MonoBehaviour
{
    private float timer;
    private int waitingTime;
    private int fflage;

    void Start()
    {
        timer = 0f;
        waitingTime = 5;
        fflage = 1;
    }

    void Update()
    {
        timer += Time.deltaTime;

        if (timer > waitingTime)
        {
            if (fflage == 1)
            {
                fflage = 0;
                SceneManager.LoadScene("Learning_List");
            }
        }
    }
}
