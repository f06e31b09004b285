using UnityEngine;

[RequireComponent(typeof(UITextField))]
public class NameText : MonoBehaviour
{
    public NameText()
    {

    }

    /// <summary>
    /// Hands this text field to the parent box and to its Highlight, so the parent must have both
    /// AnimalBox and Highlight.
    /// </summary>
    void Awake()
    {        
        AnimalBox parentBox = transform.parent.GetComponent<AnimalBox>();
        parentBox.nameText = gameObject.GetComponent<UITextField>();

        // NOTE: the UITextField must not have a "Highlight" script, because the NameText.text is not always the same as UITextField.text, since NameText is translated.
        Highlight script = parentBox.gameObject.GetComponent<Highlight>();
        script.uitext = parentBox.nameText;
    }
}
