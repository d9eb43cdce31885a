/*
 * Holds one world's progress and the level data of its current pack. Setting CurrentPack parses
 * that pack's text resource into LevelModel entries, and GetLevelModel indexes them by
 * CurrentLevel. LastPack and LastLevel read and write saved progress under keys prefixed with the
 * world name.
 */
using System;
using UnityEngine;

public class WorldModel
{
	public Global.World 	world;
	
	private LevelModel[] 	currentPackLevelArray;
	public  Sprite[] 	packSpriteArray;
	public  Global.Direction[] 	packDirectionArray;
	
	private int 	currentPack;
	private int     currentLevel;
	private int 	lastPack;
	private int     lastLevel;

	private int 	numberOfPacks = 10;
	private int 	numberOfLevelsInEachPack = 20;
	
	public WorldModel (Global.World t, int np, int nl)
	{
		world = t;
		Debug.Log ("World Title: " + t.ToString() + "\n" +
		           "LastPack = " + LastPack + "\n" +
		           "LastLevel = " + LastLevel );
		
		// The counts are set before CurrentPack is assigned, because its setter sizes and fills
		// the level array from them.
		numberOfPacks = np;
		numberOfLevelsInEachPack = nl;
		
		CurrentPack = LastPack;
		CurrentLevel = LastLevel;
	}


	public int NumberOfPacks {
		get {
			return numberOfPacks;
		}
	}

	public int NumberOfLevelsInEachPack {
		get {
			return numberOfLevelsInEachPack;
		}
	}
	
	public LevelModel GetLevelModel()
	{
		return currentPackLevelArray[currentLevel];
	}
	
	public LevelModel[] CurrentPackLevelArray {
		get {
			return currentPackLevelArray;
		}
	}
	
	public Sprite[] PackSpriteArray {
		get {
			return packSpriteArray;
		}
	}
	
	public Global.Direction[] PackDirectionArray {
		get {
			return packDirectionArray;
		}
	}
	
	public Sprite GetCurrentPackSprite()
	{
		return packSpriteArray[currentPack];
	}
	
	public Sprite GetPreviousPackSprite()
	{
		// Valid only from pack 1 up. At pack 0 the index would be -1.
		return packSpriteArray[currentPack - 1];
	}
	
	public int CurrentPack {
		get {
			return currentPack;
		}
		set {
			currentPack = value;
			
			int packNumber = currentPack;
			// Assigning one past the last pack, such as 40 for Fruits, keeps that value but loads
			// the last file, pack39.
			if(packNumber == numberOfPacks) packNumber--;

			currentPackLevelArray = new LevelModel[NumberOfLevelsInEachPack];
			
			// The path is the world name, then "/pack" and a two-digit number, for example
			// "Kokeshis/pack03".
			TextAsset textAsset = Resources.Load (world.ToString() + "/pack" + packNumber.ToString("00")) as TextAsset;

			// Each line has the form "letters-answers", with the answers separated by spaces. The
			// file needs at least one line per level.
			string[] packLineArray = textAsset.text.Split ('\n');
			
			for(int l = 0; l < NumberOfLevelsInEachPack; l++)
			{
			
				currentPackLevelArray[l] = new LevelModel();
				currentPackLevelArray[l].LevelNumber = l;
				currentPackLevelArray[l].TableLetters = packLineArray[l].Split('-')[0];
				currentPackLevelArray[l].AnswerArray = packLineArray[l].Split('-')[1].Split(' ');

				string tLetters = currentPackLevelArray[l].TableLetters;

				int count = 0;
				for(int i = 0; i < tLetters.Length; i ++)
				{
					if(!tLetters[i].Equals('+'))
						count ++;
				}
			}
		}
	}
	
	public int CurrentLevel {
		get {
			return currentLevel;
		}
		set {
			currentLevel = value;
		}
	}

	public int LastPack {
		get {
			// Every read goes back to PlayerPrefs. A world with no saved progress starts at 0.
			lastPack = PlayerPrefs.GetInt(world.ToString() + "-lastpack", 0);
			
			return lastPack;
		}
		set {
			PlayerPrefs.SetInt(world.ToString() + "-lastpack", value);
			lastPack = value;
		}
	}

	public int LastLevel {
		get {
			lastLevel = PlayerPrefs.GetInt(world.ToString() + "-lastlevel", 0);
			
			return lastLevel;
		}
		set {
			PlayerPrefs.SetInt(world.ToString() + "-lastlevel", value);
			lastLevel = value;
		}
	}
}
