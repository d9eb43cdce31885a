/*
 * Fills a horizontally scrolled strip with one LevelItem per level of the current pack, laid out
 * in a two-column grid and numbered by index. It then shifts the strip sideways by whole screen
 * widths so the group of four holding the relevant level is in view.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelItemGrid : MonoBehaviour {

	public GameObject LevelPrefab;
    public Scrollbar scrollbar;
    private Vector3 finalLocalPosition = Vector3.zero;
    private GridLayoutGroup gridLayoutGroupComponent;
    private RectTransform rectTransformComponent;

    private GameObject[] levelGameObjectArray;
    private int screenWidth;
    private int screenHeight;
    private bool movingAnimation=false;
    // Use this for initialization
    void Start () {

        rectTransformComponent = GetComponent<RectTransform> ();

        screenWidth = Screen.width;
        screenHeight = Screen.height;

        int levelsNumber = GameManager.getInstanse().CurrentWorldModel.NumberOfLevelsInEachPack;
		levelGameObjectArray = new GameObject[levelsNumber];

		gridLayoutGroupComponent = GetComponent<GridLayoutGroup> ();

		// Two 45% cells, one 5% gap and 2.5% padding on each side add up to exactly one screen
		// width: 0.45 * 2 + 0.05 + 0.025 * 2 = 1.
		float cellWidth = screenWidth * 0.45f;
		float cellHeight = screenHeight * 0.4f;
		float spaceLeft = screenWidth * 0.05f;
		float spaceTop = spaceLeft;

		gridLayoutGroupComponent.cellSize = new Vector2 (cellWidth, cellHeight);
		gridLayoutGroupComponent.padding.right = (int)(spaceLeft / 2);
		gridLayoutGroupComponent.padding.left = (int)(spaceLeft / 2);
		gridLayoutGroupComponent.spacing = new Vector2 (spaceLeft, spaceTop);
		gridLayoutGroupComponent.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
		gridLayoutGroupComponent.constraintCount = 2;

        // Levels are grouped in fours using integer division, and the strip gets one extra screen
        // width per group after the first: 12 levels give 3 groups and a width delta of 2 screen
        // widths.
        int packNumber = levelsNumber / 4;
        rectTransformComponent.sizeDelta = new Vector2 (screenWidth * (packNumber-1), 0);

        Sprite sprite = GameManager.getInstanse().GetLevelItemSprite();
        for (int i = 0; i < levelsNumber; i++)
        {
            levelGameObjectArray[i] = Instantiate(LevelPrefab);
			levelGameObjectArray[i].transform.SetParent(this.transform, false);
			levelGameObjectArray[i].transform.localScale = Vector3.one;
			levelGameObjectArray[i].transform.localPosition = Vector3.zero;
            levelGameObjectArray[i].GetComponent<LevelItem>().SetNumber(i);
        }


        // The scrollbar is set to its end value 1 before the strip is offset below.
        scrollbar.value = 1.0f;

        WorldModel worldModel = GameManager.getInstanse().CurrentWorldModel;

        int packsCount = 0;
        // In the pack named by LastPack the offset follows LastLevel, otherwise CurrentLevel.
        // Level 9 gives 9 / 4 = 2, which moves the strip two screen widths along x.
        if (worldModel.CurrentPack == worldModel.LastPack)
        {
            packsCount = worldModel.LastLevel / 4;
        }
        else
        {
            packsCount = worldModel.CurrentLevel / 4;
        }
        finalLocalPosition=new Vector3(rectTransformComponent.localPosition.x + packsCount * screenWidth, 0);
        rectTransformComponent.localPosition = finalLocalPosition;
    }
}
