/*
 * Lays out one answer as a row of empty square letter cells and reveals that answer's letters.
 * numberOfHints counts the revealed letters and also marks the next position to reveal, because
 * IsEmptyAt treats every position from that count onward as empty. Initialize must run before the
 * other methods, since it sets the answer and creates the cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerLetterRow : MonoBehaviour {
    public GameObject letterPrefab;
    GameObject[] letterGameObjectArray;
    AnswerLetter[] answerLetterArray;
    public Color defaultColor, defaultTextColor;
    GridLayoutGroup gridLayoutGroupComponent;
    /// <summary>
    /// This placeholder is replaced by Initialize.
    /// </summary>
    string answer = "kjkljljljkla";
    int numberOfHints = 0;

    public void Initialize(string answer, float letterSize)
    {
        this.answer = answer;
        gridLayoutGroupComponent = GetComponent<GridLayoutGroup>();
        gridLayoutGroupComponent.cellSize = new Vector2(letterSize, letterSize);
        // The gap between letters is a twentieth of a letter's width.
        gridLayoutGroupComponent.spacing = new Vector2(letterSize / 20, 0);

        letterGameObjectArray = new GameObject[answer.Length];
        answerLetterArray = new AnswerLetter[answer.Length];
        for (int i = 0; i < answer.Length; i++)
        {
            letterGameObjectArray[i] = Instantiate(letterPrefab);
            letterGameObjectArray[i].transform.SetParent(transform, false);
            letterGameObjectArray[i].transform.localScale = Vector3.one;
            letterGameObjectArray[i].transform.localPosition = Vector3.zero;
            answerLetterArray[i] = letterGameObjectArray[i].GetComponent<AnswerLetter>();
            answerLetterArray[i].SetLetter(string.Empty);
        }
    }

    // Use this for initialization
    void Start () {
        
    }

    /// <summary>
    /// Reveals every letter and sets the hint count to the full length, so CanAddHint then returns
    /// false.
    /// </summary>
    public void PopulateLetters() {
        numberOfHints = answer.Length;
        for (int i = 0; i < answer.Length; i++)
        {
            answerLetterArray[i].SetLetter(answer[i].ToString());
        }
    }
    
    /// <summary>
    /// Appends a cell through its Letter component. The cell is not stored in the arrays, so the
    /// hint methods never see it.
    /// </summary>
    public void AddLetter(string letter)
    {
        GameObject letterGameObject = Instantiate(letterPrefab);
        letterGameObject.transform.SetParent(transform, false);
        letterGameObject.transform.localScale = Vector3.one;
        letterGameObject.transform.localPosition = Vector3.zero;
        letterGameObject.GetComponent<Letter>().SetLetter(letter);
    }
    
    public void Clear()
    {
        foreach (Transform child in transform) {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Allows a hint only while at least one letter would stay hidden afterwards. For a 3-letter
    /// answer, counts of 0 and 1 allow a hint, but a count of 2 does not, because 3 &lt; 3 is
    /// false.
    /// </summary>
    public bool CanAddHint() {
        if (numberOfHints + 1 < answer.Length)
        {
            return true;
        } else
        {
            return false;
        }
    }

    /// <summary>
    /// Reveals position i and does not check i against numberOfHints. AnswerColumn passes the
    /// position that IsEmptyAt has just reported as empty.
    /// </summary>
    public bool AddHint(int i) {
        if (numberOfHints == answer.Length)
            return false;
        answerLetterArray[i].SetLetter(answer[i].ToString());
        numberOfHints++;
        return true;
    }

    public bool IsEmptyAt(int i) {
        if (i < answer.Length && i >= numberOfHints)
            return true;
        else
            return false;
    }
}
