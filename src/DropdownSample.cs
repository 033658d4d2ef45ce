/*
 * Shows the chosen indices of two TextMeshPro dropdowns in a text label when the button handler
 * runs. If the placeholder dropdown has no selection, it shows an error message instead.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{

    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;



    public void OnButtonClick()
    {
        // Only the placeholder dropdown is checked, and a value of -1 counts as nothing chosen.
        if (dropdownWithPlaceholder.value > -1)
        {
            text.text = "Selected values:"
                        + "\n"
                        + dropdownWithoutPlaceholder.value.ToString()
                        + " - "
                        + dropdownWithPlaceholder.value.ToString();
        }
        else
        {
            text.text = "Error: Please make a selection";
        }
    }
    
}
