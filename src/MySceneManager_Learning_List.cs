/*
 * Button handlers for a menu screen: the first three load practice scenes by name, and the fourth
 * opens an external web page through Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MySceneManager_Learning_List : MonoBehaviour
{
    public void Button1_Click()
    {
        SceneManager.LoadScene("Four_basic_operations_of_natural_numbers");
    }

    public void Button2_Click()
    {
        SceneManager.LoadScene("Four_basic_operations_of_integers");
    }

    public void Button3_Click()
    {
        SceneManager.LoadScene("Four_basic_operations_of_rational_numbers");
    }

    public void Button4_Click()
    {
        Application.OpenURL("https://mathdrill.example");
    }
}
