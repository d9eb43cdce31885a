/*
 * Builds the shop's four pack buttons at start. Each cell is made from the prefab, filled with the
 * pack's hint amount and price, and wired to ShopDialog.BuyItem for that pack.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemGrid : MonoBehaviour {

	public ShopDialog 	shopDialog;
	public GameObject 	shopItemPrefab;
	
	private GridLayoutGroup 	gridLayoutGroupComponent;
	private GameObject[] 		gridGameObjectArray;
	
	void Start () {

		Soomla.Store.VirtualCurrencyPack[] array = {VStoreAssetsImplementation.VK019_HINTS_PACK,
			VStoreAssetsImplementation.VK049_HINTS_PACK,
			VStoreAssetsImplementation.VK069_HINTS_PACK,
			VStoreAssetsImplementation.VK199_HINTS_PACK};

		int arrayLength = array.Length;
		
		gridGameObjectArray = new GameObject[arrayLength];
		
		gridLayoutGroupComponent = GetComponent<GridLayoutGroup>();
		// Sizes follow the screen. On 1080x1920 a cell is 324x480, with 43.2 horizontal and 21.6
		// vertical spacing.
		gridLayoutGroupComponent.cellSize = new Vector2(Screen.width * 0.3f, Screen.height * 0.25f);
		gridLayoutGroupComponent.spacing = new Vector2(Screen.width * 0.04f, Screen.width * 0.02f);

		for(int i = 0; i < arrayLength; i ++)
		{
			gridGameObjectArray[i] = Instantiate(shopItemPrefab);
			gridGameObjectArray[i].transform.SetParent(transform, false);

			// The prefab's second and third Text children hold the amount and the price. The price
			// shown is the market price divided by ten.
			Text[] texts = gridGameObjectArray[i].GetComponentsInChildren<Text>();
			texts[1].text = array[i].CurrencyAmount.ToString();
			texts[2].text = (((Soomla.Store.PurchaseWithMarket)array[i].PurchaseType).MarketItem.Price / 10d).ToString();
		}
		
		// Each listener names a fixed index, so the array must hold these four packs in this
		// order.
		gridGameObjectArray[0].GetComponent<Button>().onClick.AddListener(() => {
			shopDialog.BuyItem(array[0]);});
		gridGameObjectArray[1].GetComponent<Button>().onClick.AddListener(()=> {
			shopDialog.BuyItem(array[1]);});
		gridGameObjectArray[2].GetComponent<Button>().onClick.AddListener(() => {
			shopDialog.BuyItem(array[2]);});
		gridGameObjectArray[3].GetComponent<Button>().onClick.AddListener(() => {
			shopDialog.BuyItem(array[3]);});
	}
}
