/*
 * Fills the name field with the last solo pseudo from DataManager when shown, and writes the field
 * back when SavePseudo is called.
 */
using UnityEngine;
using TMPro;

public class AutoFillPseudoParchment : MonoBehaviour
{
    public TMP_InputField TextMeshProInput;

    void OnEnable()
    {
        TextMeshProInput.text = Singleton<DataManager>.Get.LoadLastSoloPseudo();
    }

    public void SavePseudo()
    {
        Singleton<DataManager>.Get.SaveLastSoloPseudo(TextMeshProInput.text);
    }
}
