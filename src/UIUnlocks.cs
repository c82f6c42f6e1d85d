using UnityEngine;
using UnityEngine.UI;

public class UIUnlocks : MonoBehaviour
{
    public Text titleText;
    public Text nameText;

    public void ShowUnlock(string title, string name)
    {
        titleText.text = title;
        nameText.text = name;
        gameObject.SetActive(true);
    }
}
