/*
 * A selectable letter tile with two flags: selected and strictly selected. Select and UnSelect
 * swap the sprite, background color and text color, while SelectStrictly changes only the sprite
 * and background. The letter "+" hides the tile: both colors become transparent and both flags are
 * set, so the tile counts as already selected. IsInArea hit-tests a point against the tile with an
 * inset margin.
 */
using UnityEngine;
using UnityEngine.UI;

public class Letter : MonoBehaviour {
    RectTransform rectTransformComponent;
    bool selected = false, selectedStrictly = false;
    Animator animatorComponent;

    public Color defaultColor, selectedColor, selectedStrictlyColor, defaultTextColor, selectedTextColor;
    public Sprite defaultSprite, selectedSprite, selectedStrictlySprite;

    // Use this for initialization
    void Awake () {
        rectTransformComponent = GetComponent<RectTransform>();
        animatorComponent = GetComponent<Animator>();
    }
    
    // Use this for initialization
    void Start () {
        
    }

    public bool IsInArea(float x, float y)
    {
        float height = Screen.height;
        // The inset is a tenth of the tile height. For example, a height of 100 ignores touches
        // within 10 units of any edge.
        float delta = GetComponent<RectTransform>().rect.height / 10;
        float left = rectTransformComponent.offsetMin.x + delta;
        float right = rectTransformComponent.offsetMax.x - delta;
        // The top and bottom offsets are shifted up by the screen height before they are compared
        // with y.
        float top = rectTransformComponent.offsetMax.y + height - delta;
        float bottom = rectTransformComponent.offsetMin.y + height + delta;
        if (left < x && x < right && y < top && bottom < y)
        {
            return true;
        }
        return false;
    }

    public void SetSprite(Sprite i) {
        GetComponent<Image>().sprite = i;
    }

    public void SetColor(Color c) {
        GetComponent<Image>().color = c;
    }

    public void SetTextColor(Color color) {
        GetComponentInChildren<Text>().color = color;
    }

    public void SetLetter(string str)
    {
        // Hide runs before the text is set, so the text is still "+" but invisible.
        if (str.Equals("+")) {
            Hide();
        }
        GetComponentInChildren<Text>().text = str;
    }

    public void Hide() {
        selected = true;
        selectedStrictly = true;
        GetComponentInChildren<Text>().color = new Color(0, 0, 0, 0);
        GetComponent<Image>().color = new Color(0, 0, 0, 0);
        animatorComponent.SetTrigger("hide");
    }

    public string GetLetter()
    {
        return GetComponentInChildren<Text>().text;
    }

    public bool IsSelected()
    {
        return selected;
    }

    public void Select() {
        selected = true;
        SetSprite(selectedSprite);
        SetColor(selectedColor);
        SetTextColor(selectedTextColor);
    }

    public void UnSelect()
    {
        selected = false;
        SetSprite(defaultSprite);
        SetColor(defaultColor);
        SetTextColor(defaultTextColor);
    }

    /// <summary>
    /// The text color is left unchanged.
    /// </summary>
    public void SelectStrictly() {
        selectedStrictly = true;
        SetSprite(selectedStrictlySprite);
        SetColor(selectedStrictlyColor);
    }

    public bool IsSelectedStrictly() {
        return selectedStrictly;
    }

    public void RunWrongAnimation() {
        animatorComponent.SetTrigger("wrong");
    }

    public void RunCorrectAnimation() {
        animatorComponent.SetTrigger("correct");
    }
}
