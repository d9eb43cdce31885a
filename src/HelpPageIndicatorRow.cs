/*
 * Draws one dot for each help page and fills the dot of the current page. Start creates 6 square
 * dots, each 1.5% of the screen height, separated by a gap of one dot, and marks page 0.
 * SetPageNumber first empties every dot and then fills one, so pageNumber must be from 0 to 5.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpPageIndicatorRow : MonoBehaviour {
    public GameObject PageIndicatorPrefab;
    public Color emptyColor;
    public Color fullColor;
    GridLayoutGroup gridLayoutGroupComponent;
    GameObject[] pageIndicatorGameObjectArray;
    int numberOfPages = 6;
	// Use this for initialization
	void Start () {
        pageIndicatorGameObjectArray = new GameObject[numberOfPages];
        gridLayoutGroupComponent = GetComponent<GridLayoutGroup>();
        // For example, a screen 1920 high gives dots 28.8 units wide.
        float letterSize = 0.015f * Screen.height;
        float spacing = letterSize;
        gridLayoutGroupComponent.cellSize = new Vector2(letterSize, letterSize);
        gridLayoutGroupComponent.spacing = new Vector2(spacing, 0);
        for (int i = 0; i < numberOfPages; i++)
        {
            pageIndicatorGameObjectArray[i] = Instantiate(PageIndicatorPrefab);
            pageIndicatorGameObjectArray[i].transform.SetParent(transform, false);
        }
        SetPageNumber(0);
	}

    public void SetPageNumber(int pageNumber) {
        for (int i = 0; i < numberOfPages; i++)
        {
            pageIndicatorGameObjectArray[i].GetComponent<Image>().color = emptyColor;
        }
        pageIndicatorGameObjectArray[pageNumber].GetComponent<Image>().color = fullColor;
    }
}
