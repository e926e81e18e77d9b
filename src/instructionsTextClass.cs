using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The instructions line of a scene; changeText shows a new message in the Text on this object.
/// </summary>
public class instructionsTextClass : MonoBehaviour {

    public void changeText(string newText)
    {
        GetComponent<Text>().text = newText;
    }
}
