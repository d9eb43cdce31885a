/*
 * Fills a horizontally scrolled strip with one PackItem per pack in the current world. Each item
 * gets its index, sprite and direction from the world model's arrays at the same position. The
 * current pack index is then pulled into range, that pack's Animator gets the "anim" trigger, and
 * the strip shifts so the pack is in view.
 */
using UnityEngine;
using UnityEngine.UI;

public class PackItemRow : MonoBehaviour
{

	public GameObject PackItemPrefab;
    public Scrollbar scrollbar;
	private Vector3 finalLocalPosition = Vector3.zero;
	private GridLayoutGroup gridLayoutGroupComponent;
	private RectTransform rectTransformComponent;
    private string[] titleArray;
    private Sprite[] spriteArray;

    private GameObject[] packItemGameObjectArray;
    private int screenWidth;
    private int screenHeight;
	private int numberOfPacks;
    private bool movingAnimation = false;
    // Use this for initialization
    void Start()
    {

		numberOfPacks=GameManager.getInstanse().CurrentWorldModel.NumberOfPacks;

        rectTransformComponent = GetComponent<RectTransform>();

        spriteArray = GameManager.getInstanse().CurrentWorldModel.PackSpriteArray;

        screenWidth = Screen.width;
        screenHeight = Screen.height;

        packItemGameObjectArray = new GameObject[numberOfPacks];

        gridLayoutGroupComponent = GetComponent<GridLayoutGroup>();

        // Padding 10%, cell 80%, gap 20%, cell 80% and padding 10% add up to two screen widths, so
        // each column's cell sits centred in its own screen width.
        float cellWidth = screenWidth * 0.8f;
        float cellHeight = screenHeight * 0.35f;
        float spaceLeft = screenWidth * 0.2f;
        float spaceTop = screenHeight * 0.05f;

        gridLayoutGroupComponent.cellSize = new Vector2(cellWidth, cellHeight);
        gridLayoutGroupComponent.padding.right = (int)(spaceLeft / 2);
        gridLayoutGroupComponent.padding.left = (int)(spaceLeft / 2);
        gridLayoutGroupComponent.spacing = new Vector2(spaceLeft, spaceTop);
        gridLayoutGroupComponent.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        gridLayoutGroupComponent.constraintCount = 2;

        // Integer division pairs the packs: 6 packs give 3 and a width delta of 2 screen widths,
        // while 7 packs also give 3.
        int packNumber = numberOfPacks / 2;
        rectTransformComponent.sizeDelta = new Vector2 (screenWidth * (packNumber-1), 0);

        Sprite sprite = GameManager.getInstanse().GetPackItemSprite();
		for (int i = 0; i < numberOfPacks; i++)
        {
            packItemGameObjectArray[i] = Instantiate(PackItemPrefab);
            packItemGameObjectArray[i].transform.SetParent(this.transform, false);
            packItemGameObjectArray[i].transform.localScale = Vector3.one;
            packItemGameObjectArray[i].transform.localPosition = Vector3.zero;
            packItemGameObjectArray[i].GetComponent<PackItem>().SetNumber(i);
            // spriteArray and PackDirectionArray are indexed by pack, so each needs at least
            // numberOfPacks entries.
            packItemGameObjectArray[i].GetComponent<PackItem>().SetSprite(spriteArray[i]);
            packItemGameObjectArray[i].GetComponent<PackItem>().SetDirection(GameManager.getInstanse().CurrentWorldModel.PackDirectionArray[i]);
        }

        scrollbar.value = 1.0f;

		// If CurrentPack equals NumberOfPacks, one past the last index, it is stepped back to the
		// last pack so the array access below stays in range.
		if (GameManager.getInstanse ().CurrentWorldModel.CurrentPack == GameManager.getInstanse ().CurrentWorldModel.NumberOfPacks) {
			GameManager.getInstanse().CurrentWorldModel.CurrentPack--;
		}
		packItemGameObjectArray [GameManager.getInstanse ().CurrentWorldModel.CurrentPack].GetComponent <Animator> ().SetTrigger ("anim");
		// The offset is the pack index halved: pack 5 gives 5 / 2 = 2 screen widths.
		int packsCount = GameManager.getInstanse().CurrentWorldModel.CurrentPack / 2;    
        finalLocalPosition = new Vector3(rectTransformComponent.localPosition.x+packsCount*screenWidth, 0);
        rectTransformComponent.localPosition = finalLocalPosition;
    }


    void Update()
    {


    }
}
