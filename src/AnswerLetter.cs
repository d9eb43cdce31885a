/*
 * Shows one letter cell of an answer through its child Text. Setting a non-empty letter fires the
 * "populate" animation, while clearing the letter with an empty string does not.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerLetter : MonoBehaviour {
    Animator animatorComponent;
    public Color selectedColor;
    // Use this for initialization
    void Awake () {
        // The Animator is cached in Awake so that SetLetter can be called right after the cell is
        // instantiated.
        animatorComponent = GetComponent<Animator>();
    }
    
    // Use this for initialization
    void Start () {
        
    }

    public void SetLetter(string str)
    {
        GetComponentInChildren<Text>().text = str;
        if (str != string.Empty)
        {
            animatorComponent.SetTrigger("populate");
        }
    }

    public string GetLetter()
    {
        return GetComponentInChildren<Text>().text;
    }
}
