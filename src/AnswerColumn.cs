/*
 * Builds the answer area of a level from the current level's answers and reveals hint letters in
 * it. Start places the answers two to a row and sizes the letters so that the widest row fits the
 * screen width and every row fits the answer-area height. It then creates one row object for each
 * pair and one AnswerLetterRow for each answer, storing each AnswerLetterRow at its answer's
 * index. AddHint uses that array to find the answer and position that get the next revealed
 * letter.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnswerColumn : MonoBehaviour {
    public GameObject answerRowPrefab;
    public GameObject answerLetterRowPrefab;
    LevelModel levelModel;
    GridLayoutGroup gridLayoutGroupComponent;
    GameObject[] answerRowGameObjectArray;
    GameObject[] answerLetterRowGameObjectArray;
    AnswerLetterRow[] answerLetterRowArray;
    /// <summary>
    /// Both defaults are replaced in Start by the current level's answers.
    /// </summary>
    int numberOfAnswers = 3;
    string[] answerArray = { "hello", "hi", "bye" };

    void Awake()
    {
    }

    // Use this for initialization
    void Start () {
        levelModel = GameManager.getInstanse().CurrentWorldModel.GetLevelModel();
        answerArray = levelModel.AnswerArray;
        numberOfAnswers = answerArray.Length;

        // The row count is the answer count divided by two, rounded up. For example, 5 answers
        // give 3 rows, and the last row holds only answer 4.
        int numberOfAnswerRows = 0;
        if (numberOfAnswers % 2 == 0)
            numberOfAnswerRows = numberOfAnswers / 2;
        else
            numberOfAnswerRows = numberOfAnswers / 2 + 1;
        answerRowGameObjectArray = new GameObject[numberOfAnswerRows];
        answerLetterRowGameObjectArray = new GameObject[numberOfAnswers];
        answerLetterRowArray = new AnswerLetterRow[numberOfAnswers];

        int maximumLetters = 0;
        int length = 0;
        // Finds the largest combined letter count in any row. For example, answer lengths 4, 3 and
        // 5 give row 0 a count of 7 and row 1 a count of 5, so maximumLetters is 7.
        for (int i = 0; i < numberOfAnswerRows; i++)
        {
            if (i == numberOfAnswerRows - 1 && numberOfAnswers % 2 == 1)
            {
                length = answerArray[2 * i].Length;
            }
            else
            {
                length = answerArray[2 * i].Length + answerArray[2 * i + 1].Length;
            }
            if (length > maximumLetters)
            {
                maximumLetters = length;
            }
        }

        gridLayoutGroupComponent = GetComponent<GridLayoutGroup>();
        // Screen.width / (maximumLetters + 2) is integer division, which leaves two spare cells of
        // width. For example, a width of 1000 with 7 letters gives 111. An answer-area height of
        // 600 over 2 rows gives 300, so the letter size is 111.
        float letterSize = Mathf.Min(GameManager.getInstanse().LevelScreenAnswerAreaHeight / numberOfAnswerRows, Screen.width / (maximumLetters + 2));
        // Each grid cell is one full-width row that is one letter tall, with a gap of a tenth of a
        // letter between rows.
        gridLayoutGroupComponent.cellSize = new Vector2(Screen.width, letterSize);
        gridLayoutGroupComponent.spacing = new Vector2(0, 0.1f * letterSize);
        // This is the horizontal gap between the two answers that share a row.
        float rowSpacing = letterSize * 0.9f;

        // answer row
        for (int i = 0; i < numberOfAnswerRows; i++)
        {
            answerRowGameObjectArray[i] = Instantiate(answerRowPrefab);
            answerRowGameObjectArray[i].transform.SetParent(transform, false);
            answerRowGameObjectArray[i].transform.localScale = Vector3.one;
            answerRowGameObjectArray[i].transform.localPosition = Vector3.zero;
            answerRowGameObjectArray[i].GetComponent<HorizontalLayoutGroup>().spacing = rowSpacing;
        }

        // answerLetterRow
        int j;
        float letterSpacing = 0;
        for (int i = 0; i < numberOfAnswers; i++)
        {
            // Creation order swaps each pair, so within a row the odd-indexed answer becomes the
            // first child. The arrays still hold answer j at index j.
            j = GetSortIndex(i);
            answerLetterRowGameObjectArray[j] = Instantiate(answerLetterRowPrefab);
            // j / 2 selects the shared row: answers 0 and 1 go to row 0, and answers 2 and 3 go to
            // row 1.
            answerLetterRowGameObjectArray[j].transform.SetParent(answerRowGameObjectArray[j / 2].transform, false);
            answerLetterRowGameObjectArray[j].transform.localScale = Vector3.one;
            answerLetterRowGameObjectArray[j].transform.localPosition = Vector3.zero;
            answerLetterRowGameObjectArray[j].GetComponent<GridLayoutGroup>().spacing = new Vector2(letterSpacing, 0);
            answerLetterRowArray[j] = answerLetterRowGameObjectArray[j].GetComponent<AnswerLetterRow>();
            answerLetterRowArray[j].Initialize(answerArray[j], letterSize);
        }
    }

    /// <summary>
    /// Maps a creation step to an answer index by swapping each even/odd pair, leaving the final
    /// unpaired answer unchanged. With 3 answers, 0 maps to 1, 1 maps to 0 and 2 maps to 2.
    /// </summary>
    int GetSortIndex(int i)
    {
        if (i == numberOfAnswers - 1 && numberOfAnswers % 2 == 1)
        {
            return i;
        }
        else
        {
            if (i % 2 == 0)
                i += 1;
            else
                i -= 1;
        }
        return i;
    }

    public AnswerLetterRow[] GetAnswerLetterRowArray() {
        return answerLetterRowArray;
    }

    public string[] GetAnswerArray() {
        return answerArray;
    }

    /// <summary>
    /// Destroys every row object under this column. The stored arrays keep their references.
    /// </summary>
    public void Clear() {
        foreach(Transform child in transform) {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Returns false without changes when no answer accepts another hint. Otherwise it scans letter
    /// positions 0 to 19 and, within each position, the answers in index order, and reveals the
    /// first letter that is both empty and in an accepting answer. For example, if "cat" has no
    /// hints and "dog" has one, j = 0 picks cat's first letter.
    /// </summary>
    public bool AddHint() {
        // check that it can add hint
        bool canAddHint = false;
        int j = 0;
        for (int i = 0; i < answerLetterRowArray.Length; i++)
        {
            if (answerLetterRowArray[i].CanAddHint())
            {
                canAddHint = true;
                break;
            }
        }
        if (canAddHint == false)
            return false;

        // fill the first empty letter position across all answers
        for (; j < 20; j++)
        {
            for (int i = 0; i < answerLetterRowArray.Length; i++)
            {
                if (answerLetterRowArray[i].IsEmptyAt(j)
                    && answerLetterRowArray[i].CanAddHint())
                {
                    answerLetterRowArray[i].AddHint(j);
                    return true;
                }
            }
        }
        // This line is reached only when the accepting answers have no empty position below 20.
        Debug.LogError("IN answerColumn AddHint");
        return false;
    }
}
