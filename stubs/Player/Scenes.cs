/*
 * The Player's scenes (no Unity scene or prefab files here): each scene is built in code with only
 * what the game's scripts find or bind, a button for each method a screen offers, and the
 * animation events that the scene's animations would fire. Sprites, sounds and colours are plain
 * placeholders.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	static Color white = new Color(1, 1, 1, 1), yellow = new Color(1, 1, 0, 1), green = new Color(0, 1, 0, 1);

	public static void Build(string scene)
	{
		switch (scene)
		{
		case "MenuScreen":
			MenuScreen();
			break;
		case "PackSelectorScreen":
			PackSelectorScreen();
			break;
		case "LevelSelectorScreen":
			LevelSelectorScreen();
			break;
		case "LevelScreen":
			LevelScreen();
			break;
		case "FinishPackScreen":
			FinishPackScreen();
			break;
		case "ExitDialog":
			ExitDialog();
			break;
		case "HelpDialog":
			HelpDialog();
			break;
		case "FinishDialog":
			FinishDialog();
			break;
		case "NotificationDialog":
			Dialog<NotificationDialog>("OpenURL");
			break;
		case "FreeHintDialog":
			Dialog<FreeHintDialog>("Rate");
			break;
		case "ShopDialog":
			ShopDialog();
			break;
		case "TapsellDialog":
			TapsellDialog();
			break;
		}
	}

	static GameObject Obj(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		return g;
	}

	static T Add<T>(GameObject parent, string name) where T : Component, new()
	{
		return Obj(name, parent).AddComponent<T>();
	}

	static Button Buttons(GameObject parent, Component target, params string[] methods)
	{
		Button button = null;
		foreach (string method in methods)
		{
			button = Add<Button>(parent, method);
			button.onClick.AddListener(() => Engine.Call(target, method));
		}
		return button;
	}

	static Sprite[] Art(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++)
			sprites[i] = new Sprite(name + i);
		return sprites;
	}

	static Global.Direction[] Directions(int packs, int d4Packs)
	{
		Global.Direction[] directions = new Global.Direction[packs];
		for (int i = 0; i < packs; i++)
			directions[i] = i < d4Packs ? Global.Direction.D4 : Global.Direction.D8;
		return directions;
	}

	static GridLayoutGroup Grid(GameObject g, GridLayoutGroup.Constraint constraint, int count)
	{
		GridLayoutGroup grid = g.AddComponent<GridLayoutGroup>();
		grid.constraint = constraint;
		grid.constraintCount = count;
		return grid;
	}

	static void MenuScreen()
	{
		GameObject g = Obj("GameManager");
		GameManager gameManager = g.AddComponent<GameManager>();
		g.AddComponent<AudioSource>().clip = new AudioClip("music");
		gameManager.fruitPackDirectionArray = Directions(40, 20);
		gameManager.kokeshiPackDirectionArray = Directions(20, 10);
		gameManager.mainColorApp = white;
		gameManager.mainColorFruits = yellow;
		gameManager.mainColorKokeshis = green;
		gameManager.backgroundFruits = new Sprite("backgroundFruits");
		gameManager.backgroundKokeshis = new Sprite("backgroundKokeshis");
		gameManager.packItemSpriteFruits = new Sprite("packItemFruits");
		gameManager.packItemSpriteKokeshis = new Sprite("packItemKokeshis");
		gameManager.levelItemSpriteFruits = new Sprite("levelItemFruits");
		gameManager.levelItemSpriteKokeshis = new Sprite("levelItemKokeshis");
		AudioManager audioManager = Add<AudioManager>(g, "AudioManager");
		audioManager.gameObject.AddComponent<AudioSource>();
		audioManager.finishLevel = new AudioClip("finishLevel");
		audioManager.finishPack = new AudioClip("finishPack");
		audioManager.correctAnswer = new AudioClip("correctAnswer");
		audioManager.wrongAnswer = new AudioClip("wrongAnswer");
		audioManager.wrongAnswer2 = new AudioClip("wrongAnswer2");

		MenuScreen menu = Obj("MenuScreen").AddComponent<MenuScreen>();
		menu.hintText = Add<Text>(menu.gameObject, "Hint");
		menu.scoreText = Add<Text>(menu.gameObject, "Score");
		menu.volumeImage = Add<Image>(menu.gameObject, "Volume");
		menu.volumeSprite = new Sprite("volume");
		menu.volumeOffSprite = new Sprite("volumeOff");
		Buttons(menu.gameObject, menu, "StartFruitsWorld", "ShowKokeshisWorld", "ShowShopDialog", "ShowTapsellDialog", "ShowHelpDialog", "Share", "Rate", "OnVolumeButtonClicked");
	}

	static void PackSelectorScreen()
	{
		Obj("Background").AddComponent<Image>();
		PackSelectorScreen screen = Obj("PackSelectorScreen").AddComponent<PackSelectorScreen>();
		screen.scoreText = Add<Text>(screen.gameObject, "Score");
		Buttons(screen.gameObject, screen, "BackToMenuScreen");

		PackItemRow row = Obj("PackItemRow").AddComponent<PackItemRow>();
		Grid(row.gameObject, GridLayoutGroup.Constraint.Flexible, 0);
		row.scrollbar = Add<Scrollbar>(screen.gameObject, "Scrollbar");
		row.PackItemPrefab = Engine.Prefab(() =>
		{
			PackItem item = Obj("PackItem").AddComponent<PackItem>();
			item.gameObject.AddComponent<Image>();
			item.gameObject.AddComponent<Button>();
			item.gameObject.AddComponent<Animator>();
			item.numberText = Add<Text>(item.gameObject, "Number");
			item.lockImage = Add<Image>(item.gameObject, "Lock");
			item.packImage = Add<Image>(item.gameObject, "Picture");
			item.directionImage = Add<Image>(item.gameObject, "Direction");
			item.d4Sprite = new Sprite("d4");
			item.d8Sprite = new Sprite("d8");
			return item.gameObject;
		});
	}

	static void LevelSelectorScreen()
	{
		Obj("Background").AddComponent<Image>();
		LevelSelectorScreen screen = Obj("LevelSelectorScreen").AddComponent<LevelSelectorScreen>();
		screen.scoreText = Add<Text>(screen.gameObject, "Score");
		screen.packImage = Add<Image>(screen.gameObject, "Picture");
		Buttons(screen.gameObject, screen, "BackToPackSelectorScreen");

		LevelItemGrid grid = Obj("LevelItemGrid").AddComponent<LevelItemGrid>();
		Grid(grid.gameObject, GridLayoutGroup.Constraint.Flexible, 0);
		grid.scrollbar = Add<Scrollbar>(screen.gameObject, "Scrollbar");
		GameObject thumb = Engine.Prefab(() =>
		{
			Image image = Obj("Thumb").AddComponent<Image>();
			Add<Text>(image.gameObject, "Letter");
			return image.gameObject;
		});
		grid.LevelPrefab = Engine.Prefab(() =>
		{
			LevelItem item = Obj("LevelItem").AddComponent<LevelItem>();
			item.gameObject.AddComponent<Image>();
			item.gameObject.AddComponent<Button>();
			item.numberText = Add<Text>(item.gameObject, "Number");
			item.lockImage = Add<Image>(item.gameObject, "Lock");
			item.levelGridThumb = Obj("Thumbs", item.gameObject);
			item.levelGridThumb.AddComponent<GridLayoutGroup>();
			item.letterThumbPrefab = thumb;
			return item.gameObject;
		});
	}

	static GameObject LetterPrefab()
	{
		return Engine.Prefab(() =>
		{
			Letter letter = Obj("Letter").AddComponent<Letter>();
			letter.gameObject.AddComponent<Image>();
			// The "wrong" trigger sends UnSelect to the letter on the next frame, where Unity
			// fires animation events from keyframes of the playing clip.
			letter.gameObject.AddComponent<Animator>().AddEvent("wrong", "UnSelect");
			Add<Text>(letter.gameObject, "Text");
			letter.defaultColor = letter.defaultTextColor = letter.selectedTextColor = white;
			letter.selectedColor = yellow;
			letter.selectedStrictlyColor = green;
			letter.defaultSprite = new Sprite("letter");
			letter.selectedSprite = new Sprite("letterSelected");
			letter.selectedStrictlySprite = new Sprite("letterUsed");
			return letter.gameObject;
		});
	}

	static void LevelScreen()
	{
		Obj("Background").AddComponent<Image>();
		LevelScreen screen = Obj("LevelScreen").AddComponent<LevelScreen>();
		screen.gameObject.AddComponent<Animator>();
		screen.hintText = Add<Text>(screen.gameObject, "Hint");

		AnswerColumn column = Add<AnswerColumn>(screen.gameObject, "AnswerColumn");
		Grid(column.gameObject, GridLayoutGroup.Constraint.FixedColumnCount, 1);
		column.answerRowPrefab = Engine.Prefab(() => Obj("AnswerRow").AddComponent<HorizontalLayoutGroup>().gameObject);
		column.answerLetterRowPrefab = Engine.Prefab(() =>
		{
			AnswerLetterRow row = Obj("AnswerLetterRow").AddComponent<AnswerLetterRow>();
			Grid(row.gameObject, GridLayoutGroup.Constraint.FixedRowCount, 1);
			row.letterPrefab = Engine.Prefab(() =>
			{
				AnswerLetter letter = Obj("AnswerLetter").AddComponent<AnswerLetter>();
				letter.gameObject.AddComponent<Animator>();
				Add<Text>(letter.gameObject, "Text");
				return letter.gameObject;
			});
			return row.gameObject;
		});

		Table table = Add<Table>(screen.gameObject, "Table");
		Grid(table.gameObject, GridLayoutGroup.Constraint.Flexible, 0);
		table.letterPrefab = LetterPrefab();
		table.answerColumn = column;
		table.letterRow = Add<LetterRow>(screen.gameObject, "LetterRow");
		Grid(table.letterRow.gameObject, GridLayoutGroup.Constraint.FixedRowCount, 1);
		table.letterRow.letterPrefab = LetterPrefab();
		table.letterRow.color = yellow;
		table.letterRow.textColor = white;

		screen.table = table;
		screen.answerColumn = column;
		Buttons(screen.gameObject, screen, "BackToLevelSelectorScreen", "ReplyLevel", "AddHint", "ShowHelpDialog", "ShowShopDialog");
	}

	static void FinishPackScreen()
	{
		FinishPackScreen screen = Obj("FinishPackScreen").AddComponent<FinishPackScreen>();
		screen.packImage = Add<Image>(screen.gameObject, "Picture");
		screen.hintNumberText = Add<Text>(screen.gameObject, "Hint");
		screen.hintPlusNumberText = Add<Text>(screen.gameObject, "HintPlus");
		Animator animator = screen.gameObject.AddComponent<Animator>();
		animator.AddEvent("open", "AnimatorIncreaseHint");
		// The trigger is set while the scene is built, so AnimatorIncreaseHint reaches the screen
		// on the next frame rather than at a point in a clip's timeline.
		animator.SetTrigger("open");
		Buttons(screen.gameObject, screen, "ShowPackSelectorScreen");
	}

	static T Dialog<T>(params string[] methods) where T : MonoBehaviour, new()
	{
		T dialog = Add<T>(Obj(typeof(T).Name + "Canvas"), typeof(T).Name);
		Animator animator = dialog.gameObject.AddComponent<Animator>();
		animator.AddEvent("exit", "OnDialogExit");
		Buttons(dialog.gameObject, dialog, methods);
		// Close only sets the "exit" trigger; the Animator then sends OnDialogExit to the dialog's
		// behaviours on the next frame.
		Add<Button>(dialog.gameObject, "Close").onClick.AddListener(() => animator.SetTrigger("exit"));
		return dialog;
	}

	static void ExitDialog()
	{
		ExitDialog dialog = Obj("ExitDialog").AddComponent<ExitDialog>();
		dialog.gameObject.AddComponent<Animator>().AddEvent("exit", "OnDialogExit");
		Buttons(dialog.gameObject, dialog, "OnYesButtonClicked", "OnNoButtonClicked");
	}

	static void HelpDialog()
	{
		HelpDialog dialog = Dialog<HelpDialog>();
		dialog.transform.parent.localPosition = new Vector3(Screen.width / 2, Screen.height / 2);
		// RectTransform.rect is read-only in Unity, where anchors and layout give it its size;
		// this stub sets it directly from Screen.width.
		HelpPageRow row = Add<HelpPageRow>(dialog.gameObject, "HelpPageRow");
		((RectTransform)row.transform).rect = new Rect(Screen.width, Screen.width);
		Grid(row.gameObject, GridLayoutGroup.Constraint.FixedRowCount, 1);
		row.spriteArray = Art("help", 6);
		row.HelpPagePrefab = Engine.Prefab(() => Obj("HelpPage").AddComponent<Image>().gameObject);
		row.helpPageIndicatorRow = Add<HelpPageIndicatorRow>(dialog.gameObject, "HelpPageIndicatorRow");
		Grid(row.helpPageIndicatorRow.gameObject, GridLayoutGroup.Constraint.FixedRowCount, 1);
		row.helpPageIndicatorRow.PageIndicatorPrefab = Engine.Prefab(() => Obj("PageIndicator").AddComponent<Image>().gameObject);
		row.helpPageIndicatorRow.emptyColor = white;
		row.helpPageIndicatorRow.fullColor = green;
	}

	static void FinishDialog()
	{
		FinishDialog dialog = Dialog<FinishDialog>();
		dialog.GetComponent<Animator>().AddEvent("addIQ", "AnimatorAddIQ");
		dialog.messageText = Add<Text>(dialog.gameObject, "Message");
		dialog.iqText = Add<Text>(dialog.gameObject, "Score");
		dialog.iqPlusText = Add<Text>(dialog.gameObject, "ScorePlus");
	}

	static void ShopDialog()
	{
		ShopDialog dialog = Dialog<ShopDialog>();
		dialog.GetComponent<Animator>().AddEvent("success", "AnimatorUpdateHintNumberText");
		dialog.hintNumberText = Add<Text>(dialog.gameObject, "Hint");
		dialog.hintPlusNumberText = Add<Text>(dialog.gameObject, "HintPlus");
		ShopItemGrid grid = Add<ShopItemGrid>(dialog.gameObject, "ShopItemGrid");
		Grid(grid.gameObject, GridLayoutGroup.Constraint.FixedColumnCount, 2);
		grid.shopDialog = dialog;
		grid.shopItemPrefab = Engine.Prefab(() =>
		{
			Button item = Obj("ShopItem").AddComponent<Button>();
			Add<Text>(item.gameObject, "Name").text = "hints";
			Add<Text>(item.gameObject, "Amount");
			Add<Text>(item.gameObject, "Price");
			return item.gameObject;
		});
	}

	static void TapsellDialog()
	{
		TapsellDialog dialog = Dialog<TapsellDialog>();
		dialog.showVideoButton = Buttons(dialog.gameObject, dialog, "ShowVideo");
		dialog.AdScoreText = Add<Text>(dialog.gameObject, "AdScore");
		dialog.hintText = Add<Text>(dialog.gameObject, "Hint");
		dialog.ErrorText = Add<Text>(dialog.gameObject, "Error");
		dialog.convertButton1 = Add<Button>(dialog.gameObject, "Convert1");
		dialog.convertButton1.onClick.AddListener(() => dialog.OnConvertButtonClicked(1));
		dialog.convertButton2 = Add<Button>(dialog.gameObject, "Convert2");
		dialog.convertButton2.onClick.AddListener(() => dialog.OnConvertButtonClicked(2));
		dialog.convertButton3 = Add<Button>(dialog.gameObject, "Convert3");
		dialog.convertButton3.onClick.AddListener(() => dialog.OnConvertButtonClicked(3));
		dialog.adNotAvailableString = "No video to show now";
		dialog.notConnectedString = "No connection to the internet";
		dialog.notEnoughScoreString = "Not enough points";
	}
}
