/*
 * Shows letters as a single row of overlapping tiles. Start sizes each tile at 7% of the screen
 * height and sets a negative horizontal spacing. AddLetter creates a tile, applies this row's
 * colors and then sets its letter. Clear destroys every tile.
 */
using UnityEngine.UI;
using UnityEngine;

public class LetterRow : MonoBehaviour {
    public GameObject letterPrefab;

    public Color color, textColor;
    GridLayoutGroup gridLayoutGroupComponent;

    // Use this for initialization
    void Start () {
        float letterSize = 0.07f * Screen.height;
        gridLayoutGroupComponent = GetComponent<GridLayoutGroup>();
        gridLayoutGroupComponent.cellSize = new Vector2(letterSize, letterSize);
        gridLayoutGroupComponent.constraint = GridLayoutGroup.Constraint.FixedRowCount;
        // For example, a screen 1920 high gives a tile of 134.4 and a spacing of −80.64, so each
        // tile starts 53.76 after the previous one.
        gridLayoutGroupComponent.spacing = new Vector2(-0.6f * letterSize, 0);
    }
    

    public void AddLetter(string letter)
    {
        GameObject letterGameObject = Instantiate(letterPrefab);
        letterGameObject.transform.SetParent(transform, false);
        letterGameObject.transform.localScale = Vector3.one;
        letterGameObject.transform.localPosition = Vector3.zero;
        letterGameObject.GetComponent<Letter>().SetColor(color);
        letterGameObject.GetComponent<Letter>().SetTextColor(textColor);
        // The letter is set last so that the transparent colors applied by Hide for "+" are not
        // overwritten by SetColor.
        letterGameObject.GetComponent<Letter>().SetLetter(letter);
    }

    public void Clear() {
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
}
