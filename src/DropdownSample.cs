/*
 * Shows the index selected in each dropdown in the text label on button click, or an error message
 * when the placeholder dropdown's value is -1 or lower.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI text;

    [SerializeField]
    TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField]
    TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        text.text = dropdownWithPlaceholder.value <= -1 ? "Error: Please make a selection" :
            "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value;
    }
}
