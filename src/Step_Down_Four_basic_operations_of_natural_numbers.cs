/*
 * Declares a MonoBehaviour holding one private level field and no methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Step_Down_Four_basic_operations_of_natural_numbers : MonoBehaviour
{
    private int currentLevel;
}
