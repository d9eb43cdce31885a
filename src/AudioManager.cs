/*
 * Plays short sound effects for finishing a level or pack and for right or wrong answers, all
 * through the AudioSource on the same GameObject.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

    private AudioSource audioSourceComponent;

    public AudioClip finishLevel;
    public AudioClip finishPack;
    public AudioClip correctAnswer, wrongAnswer, wrongAnswer2;

    void Start()
    {
        // The Play methods use this cached source, so they need Start to have run first.
        audioSourceComponent = GetComponent<AudioSource>();        
    }

    public void PlayFinishLevelAudio()
    {
        audioSourceComponent.PlayOneShot(finishLevel);
    }

    public void PlayFinishPackAudio()
    {
        audioSourceComponent.PlayOneShot(finishPack);
    }
	public void PlayCorrectAnswerAudio(){
		audioSourceComponent.PlayOneShot(correctAnswer);
	}
	public void PlayWrongAnswerAudio(){
		audioSourceComponent.PlayOneShot(wrongAnswer);
	}
	public void PlayWrongAnswer2Audio(){
		audioSourceComponent.PlayOneShot(wrongAnswer2);
	}
}
