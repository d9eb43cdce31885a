/*
 * Holds one level parsed by WorldModel: its index, the grid's letter string and the accepted
 * answers.
 */
using UnityEngine;

public class LevelModel
{
	private int levelNumber;
	private string tableLetters;
	private string[] answerArray;
	
	public LevelModel ()
	{
	}
	
	public int LevelNumber {
		get {
			return levelNumber;
		}
		set {
			levelNumber = value;
		}
	}
	
	public string TableLetters {
		get {
			return tableLetters;
		}
		set {
			tableLetters = value;
		}
	}
	
	public string[] AnswerArray {
		get {
			return answerArray;
		}
		set {
			answerArray = value;
		}
	}
	
	public int GetTableLength()
	{
		// The grid is square, so its side is the truncated square root of the letter count. Both
		// 16 and 20 letters give 4.
		return (int)Mathf.Sqrt(tableLetters.Length);
	}

	public void log()
	{
		Debug.Log (levelNumber + "-" + tableLetters + "-" + answerArray);
	}
}
