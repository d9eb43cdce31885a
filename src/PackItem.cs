/*
 * Represents one pack button in the pack selector, set up by PackItemRow through SetNumber,
 * SetSprite and SetDirection. A pack whose index is at most LastPack gets a click listener that
 * makes it the current pack, resets the current level to 0 and loads the level selector. Later
 * packs show the lock and have their image tinted black.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackItem : MonoBehaviour
{
	public Text numberText;
	public Image lockImage;
    public Image packImage;
    public Image directionImage;

    private int number;
	private Sprite sprite;
    public Sprite d4Sprite;
    public Sprite d8Sprite;
    void Start()
    {
        GetComponent<Image>().sprite = GameManager.getInstanse().GetPackItemSprite();
    }

    void Update()
    {

    }

    public void SetBackgroundSprite(Sprite sprite)
    {

    }
	public void SetSprite(Sprite s)
	{
		packImage.sprite = s;
	}
    public void SetDirection(Global.Direction d)
    {

        // Any direction other than D4 or D8 leaves the direction image's sprite as it is.
        if(d == Global.Direction.D4)
        {
            directionImage.sprite = d4Sprite;
        } else if (d == Global.Direction.D8)
        {
            directionImage.sprite = d8Sprite;
        }

    }

    public void SetNumber(int n)
    {
        number = n;

        if (isUnlocked())
        {
            lockImage.enabled = false;
            GetComponent<Button>().onClick.AddListener(() => { OnClicked(); });
        }
        else
        {
            lockImage.enabled = true;
            packImage.color = Color.black;
        }

        // The label is one-based, while number stays zero-based.
        numberText.text = (number + 1).ToString();
    }

    public void OnClicked()
    {
        Debug.Log(" >>>> pack " + number);

        GameManager.getInstanse().CurrentWorldModel.CurrentPack = number;
        GameManager.getInstanse().CurrentWorldModel.CurrentLevel = 0;
        Application.LoadLevel("LevelSelectorScreen");
    }

    private bool isUnlocked()
    {
        return number <= GameManager.getInstanse().CurrentWorldModel.LastPack;
    }
}
