/*
 * Runs the letter board of a level. Start builds a square grid of Letter cells from the current
 * level's TableLetters. Each frame, touches or the mouse trace a path of adjacent cells: Began
 * starts a word, Moved extends it, and Ended passes it to EndLetter. EndLetter checks the word
 * against AnswerColumn's answers, locks in the cells of a newly found answer, plays sounds and
 * finishes the level once every answer is found.
 */
using UnityEngine;
using UnityEngine.UI;

public class Table : MonoBehaviour
{

	public AnswerColumn answerColumn;
	public GameObject letterPrefab;
	public LetterRow letterRow;
	public Text topText;

	private LevelModel levelModel;
    private AnswerLetterRow[] answerLetterRowArray;
	private string[] answerArray;
    /// <summary>
    /// Parallel to answerArray, it marks answers already found so a repeated word does not count
    /// twice.
    /// </summary>
    private bool[] isAnswerFindedArray;
	private int tableLength=7;
	private int numberOfLetters;
	private float letterSize;
    private GameObject[] letterGameObjectArray;
	private Letter[] letterArray;

    private GridLayoutGroup gridLayoutGroupComponent;

	private string[] letterLabelArray;
	private string userAnswer=string.Empty;//用户选的答案

    /// <summary>
    /// This is the last cell of the current path, and -1 means no path is active, which stops Moved
    /// and Ended from adding cells.
    /// </summary>
    private int lastSelectedLetterIndex=-1;
    private int numberOfCorrectedAnswer=0;
	/// <summary>
	/// Counts consecutive wrong attempts, wrapping at 6, and is reset by a correct answer.
	/// </summary>
	private int numberOfWrongAnswer=0;
    private bool initializeCompleted=false;
    private bool levelFinished = false;
    private bool isDialogOnTop = false;

    /// <summary>
    /// These are parallel strings used by ConvertChar: the character at position i of alphabet maps
    /// to the character at position i of correctAlphabet.
    /// </summary>
    public string alphabet, correctAlphabet;

    public bool IsDialogOnTop
    {
        get
        {
            return isDialogOnTop;
        }

        set
        {
            isDialogOnTop = value;
        }
    }

    void Start ()
	{
		levelModel=GameManager.getInstanse ().CurrentWorldModel.GetLevelModel();
		letterLabelArray=GetStringArray(levelModel.TableLetters);
		tableLength=levelModel.GetTableLength();
		numberOfLetters=tableLength*tableLength;
        answerLetterRowArray = answerColumn.GetAnswerLetterRowArray();
		answerArray=answerColumn.GetAnswerArray();
        isAnswerFindedArray = new bool[answerArray.Length];
        for(int i=0; i<isAnswerFindedArray.Length; i++)
        {
            isAnswerFindedArray[i] = false;
        }

        letterGameObjectArray = new GameObject[numberOfLetters];
        letterArray = new Letter[numberOfLetters];

        GameManager gameManager = GameManager.getInstanse();
        // The table area is split evenly, so a size of 700 and length 7 give 100-unit cells.
        letterSize = gameManager.LevelScreenTableSize / tableLength;

        gridLayoutGroupComponent = GetComponent<GridLayoutGroup>();
        gridLayoutGroupComponent.cellSize = new Vector2(letterSize, letterSize);
        gridLayoutGroupComponent.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        gridLayoutGroupComponent.constraintCount = tableLength;
        gridLayoutGroupComponent.padding.top=(int)gameManager.TopbarHeight;

        for (int i = 0; i < numberOfLetters; i++)
        {
            letterGameObjectArray[i]= Instantiate(letterPrefab);
            letterGameObjectArray[i].transform.SetParent(transform, false);
            letterGameObjectArray[i].transform.localScale = Vector3.one;
            letterGameObjectArray[i].transform.localPosition = Vector3.zero;

            letterArray[i] = letterGameObjectArray[i].GetComponent<Letter>();
            letterArray[i].UnSelect();

            letterArray[i].SetLetter(letterLabelArray[i]);
        }

        // Update handles no input until this is set, because letterArray is not filled before this
        // point.
        initializeCompleted = true;
    }

    void Update ()
	{
        if (initializeCompleted && !levelFinished && !isDialogOnTop)
        {
			TouchHandler();
        }
	}
	private string[] GetStringArray(string ss)
	{
		string[] result=new string[ss.Length];
		for(int i=0; i<ss.Length;i++)
		{
			result[i]=ss[i].ToString();
		}
		return result;
	}
	private void StartLetter(string letter){
		userAnswer=letter;
		letterRow.AddLetter(letter);
	}
	/// <summary>
	/// Letters not found in alphabet are logged and returned unchanged.
	/// </summary>
	private string ConvertChar(string letter){
		for (int i=0; i<alphabet.Length; i++) {
			if(letter==alphabet[i].ToString()){
				return correctAlphabet[i].ToString ();
			}	
		}
		Debug.Log("This character is not in ConvertChar Method ==========================> "+letter.ToString());
		return letter;
	}
	private void AddLetter(string letter){
		userAnswer+=letter;
		letterRow.AddLetter(letter);
	}
	private void EndLetter(){
        bool isWrongAnswer = true;
        for(int i=0; i<answerArray.Length; i++)
		{
            
            // Clearing userAnswer on a match stops the same path from also matching a later answer
            // in this loop.
            if (userAnswer == answerArray[i] && !isAnswerFindedArray[i])
            {
                isWrongAnswer = false;
                isAnswerFindedArray[i] = true;
                for (int j = 0; j < numberOfLetters; j++)
                {
                    // Only cells from the current path are selected but not strictly selected, so
                    // only they are locked in and animated.
                    if (letterArray[j].IsSelected() && !letterArray[j].IsSelectedStrictly())
                    {
                        letterArray[j].SelectStrictly();
                        letterArray[j].RunCorrectAnimation();
                    }
                }
                answerLetterRowArray[i].PopulateLetters();
                userAnswer = string.Empty;
                numberOfCorrectedAnswer++;
            }
		}

        if(numberOfCorrectedAnswer==answerArray.Length)
        {
            FinishLevel();
        }
        else if(!isWrongAnswer)
        {
            GameManager.getInstanse().AudioManager.PlayCorrectAnswerAudio ();
			numberOfWrongAnswer=0;
        }
        
		if(isWrongAnswer)
		{
            // An empty path plays no sound. The counter runs 1, 2, 3, 4, 5, 0, 1 and so on, so the
            // second wrong sound plays on the 5th, 11th, 17th and later consecutive misses.
            if (userAnswer.Length > 0)
            {

				numberOfWrongAnswer=(numberOfWrongAnswer+1)%6;
				if(numberOfWrongAnswer==5){
					GameManager.getInstanse().AudioManager.PlayWrongAnswer2Audio ();
				}else{
					GameManager.getInstanse().AudioManager.PlayWrongAnswerAudio ();
				}
            }
			
			for (int i = 0; i < numberOfLetters; i++)
			{
                // Strictly selected cells from answers already found keep their state, and only
                // the failed path's cells get the wrong animation.
                if (letterArray[i].IsSelected() && !letterArray[i].IsSelectedStrictly())
                {
					letterArray[i].RunWrongAnimation();
                }
			}
            userAnswer =string.Empty;
        }
        
		letterRow.Clear();
	}
	private void FinishLevel()
	{
        levelFinished = true;
        GameManager.getInstanse().AudioManager.PlayFinishLevelAudio();
        // levelFinished is set first so Update stops handling input before the parent LevelScreen
        // takes over.
        GetComponentInParent<LevelScreen>().FinishLevel();
    }
	private void TouchHandler()
	{
        foreach (Touch touch in Input.touches)
        {
            HandleTouch(touch.fingerId, touch.position, touch.phase);
        }

        // Simulate touch events from mouse events
        if (Input.touchCount == 0)
        {
            // On the frame the button is pressed, GetMouseButton is also true, so Began and Moved
            // both run. On release only Ended runs.
            if (Input.GetMouseButtonDown(0))
            {
                HandleTouch(10, Input.mousePosition, TouchPhase.Began);
            }
            if (Input.GetMouseButton(0))
            {
                HandleTouch(10, Input.mousePosition, TouchPhase.Moved);
            }
            if (Input.GetMouseButtonUp(0))
            {
                HandleTouch(10, Input.mousePosition, TouchPhase.Ended);
            }
        }
	}

    private void HandleTouch(int touchFingerId, Vector3 touchPosition, TouchPhase touchPhase)
    {
        switch (touchPhase)
        {
            case TouchPhase.Began:
                for (int i = 0; i < numberOfLetters; i++)
                {
                    // Every unselected cell under the point starts a new word and becomes the
                    // path's end.
                    if (letterArray[i].IsInArea(touchPosition.x, touchPosition.y) && !letterArray[i].IsSelected())
                    {
                        letterArray[i].Select();
                        StartLetter(letterArray[i].GetLetter());
                        lastSelectedLetterIndex = i;
                    }
                }
                break;
            case TouchPhase.Moved:
                for (int i = 0; i < numberOfLetters; i++)
                {
                    if (letterArray[i].IsInArea(touchPosition.x, touchPosition.y) && lastSelectedLetterIndex != -1 && !letterArray[i].IsSelected() && isAdjacent(i))
                    {
                        letterArray[i].Select();
                        AddLetter(letterArray[i].GetLetter());
                        lastSelectedLetterIndex = i;
                    }
                }
                break;
            // Ended may add one last adjacent cell, then always closes the path and evaluates it,
            // even when no cell was selected.
            case TouchPhase.Ended:
                for (int i = 0; i < numberOfLetters; i++)
                {
                    if (letterArray[i].IsInArea(touchPosition.x, touchPosition.y) && lastSelectedLetterIndex != -1 && !letterArray[i].IsSelected() && isAdjacent(i))
                    {
                        letterArray[i].Select();
                        AddLetter(letterArray[i].GetLetter());
                    }
                }
                lastSelectedLetterIndex = -1;
                EndLetter();
                break;
        }
    }

    /// <summary>
    /// Both indices become column and row (index % L, index / L), and the eight neighbours are
    /// tested. With L = 7, index 8 is (1,1) and index 16 is (2,2), so they are diagonal neighbours.
    /// Index 6 is (6,0) and index 7 is (0,1), so they are not neighbours even though their indices
    /// are consecutive.
    /// </summary>
    private bool isAdjacent(int i)
    {

        int n = lastSelectedLetterIndex;
        int L = tableLength;
        int ix = n % L;
        int iy = n / L;

        int jx = i % L;
        int jy = i / L;

        if (IsEqual(ix + 1, iy, jx, jy) || IsEqual(ix - 1, iy, jx, jy) || IsEqual(ix, iy + 1, jx, jy) || IsEqual(ix, iy - 1, jx, jy)
           || IsEqual(ix + 1, iy + 1, jx, jy) || IsEqual(ix + 1, iy - 1, jx, jy) || IsEqual(ix - 1, iy + 1, jx, jy) || IsEqual(ix - 1, iy - 1, jx, jy))
        {
            return true;
        }

        return false;
    }

    private bool IsEqual(int sx, int sy, int ix, int iy)
    {
        return (sx == ix && sy == iy);
    }

    /// <summary>
    /// Destroys every child of the table, which includes the letter cells created in Start; Unity
    /// removes them at the end of the frame.
    /// </summary>
    public void Clear()
    {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
