/*
 * Builds one level tile in the level selector. SetNumber looks up the level at that index in the
 * current pack and fills a small grid with that level's letters. It then uses the world's progress
 * to decide whether the tile is locked. An unlocked tile hides the lock and, when clicked, stores
 * its index as the current level and loads the level screen. A locked tile keeps its letters
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItem : MonoBehaviour
{
    private int number;

	public Text numberText;
	public Image lockImage;
    public GameObject levelGridThumb;
	public GameObject letterThumbPrefab;

    void Start()
    {
        GetComponent<Image>().sprite = GameManager.getInstanse().GetLevelItemSprite();
    }

    void Update()
    {

    }

    public void SetBackgroundSprite(Sprite sprite)
    {

    }

    public void SetNumber(int n)
    {
        number = n;

        // n is zero-based and indexes the current pack's level array, so it must be below that
        // array's length.
        LevelModel levelModel = GameManager.getInstanse().CurrentWorldModel.CurrentPackLevelArray[number];
		string tableLetters = levelModel.TableLetters;
		int tableLength = levelModel.GetTableLength();
		// The table is square, so length 5 gives 25 cells, and TableLetters is read one character
		// per cell in row order.
		int numberOfLetters = tableLength * tableLength;

		// Each tile is one third of the screen wide, and 2 is taken off each cell for a gap: a 900
		// px screen and length 5 give 300 / 5 - 2 = 58 px cells.
		float levelItemWidth = Screen.width / 3f;
		float thumbSize = levelItemWidth / tableLength-2.0f;

		GridLayoutGroup gridLayoutGroup= levelGridThumb.GetComponent<GridLayoutGroup>();
		gridLayoutGroup.cellSize = new Vector2 (thumbSize, thumbSize);
		gridLayoutGroup.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
		gridLayoutGroup.constraintCount = tableLength;

		GameObject thumb;
		Color invisibleColor = new Color (0, 0, 0, 0);
		for (int i = 0; i < numberOfLetters; i++) {

			thumb = Instantiate(letterThumbPrefab);
			thumb.transform.SetParent(levelGridThumb.transform, false);

			string letter = tableLetters[i].ToString ();
			thumb.GetComponentInChildren<Text> ().text = letter;

			// '+' marks an empty cell, so both its text and its background become fully
			// transparent.
			if (letter.Equals("+")) {
				thumb.GetComponentInChildren<Text> ().color=invisibleColor;
				thumb.GetComponent<Image> ().color=invisibleColor;
			}

			// On a locked level only the text is hidden, so the cell backgrounds still show the
			// grid's shape.
			if (!isUnlocked()) {

				thumb.GetComponentInChildren<Text> ().color = invisibleColor;
			} 

		}

		if (isUnlocked())
        {
            lockImage.enabled = false;
            GetComponent<Button>().onClick.AddListener(() => { OnClicked(); });
        }
        else{
            lockImage.enabled = true;
        }

        // The label is one-based, while the stored index stays zero-based.
        numberText.text = (number + 1).ToString();
    }

    public void OnClicked()
    {
        Debug.Log(" >>>> level "+number);

        GameManager.getInstanse().CurrentWorldModel.CurrentLevel=number;
        Application.LoadLevel("LevelScreen");
    }

    private bool isUnlocked()
    {
        WorldModel currentWorldModel= GameManager.getInstanse().CurrentWorldModel;

        // Every level of a pack before LastPack is open, and within LastPack only indices up to
        // LastLevel are open: LastLevel 3 opens 0 to 3.
        if ((currentWorldModel.CurrentPack < currentWorldModel.LastPack) || (currentWorldModel.CurrentPack == currentWorldModel.LastPack && number <= currentWorldModel.LastLevel))
        {
            return true;
        }

        return false;
    }

}
