/*
 * Shows a score of up to four digits, with one sprite per digit on the first four child images.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ScoreUpdate : MonoBehaviour {

	public List<Sprite> scoreNumbers;

	public void updateScore(int score){
		for(int i =0; i<4; i++){
			transform.GetChild(i).GetComponent<Image>().enabled = false;
		}
		// Larger scores leave every digit hidden. The panel shifts left by 13.77 per extra digit,
		// so 123 gives x = -27.54.
		if(score <= 9999){
			string stringScore = score.ToString();
			GetComponent<RectTransform>().anchoredPosition =  new Vector3(-(stringScore.Length - 1)*13.77f,-26,0);
			for(int i =0; i< stringScore.Length; i++){
				transform.GetChild(i).GetComponent<Image>().enabled = true;
				transform.GetChild(i).GetComponent<Image>().sprite = scoreNumbers[int.Parse("" + stringScore[i])];
			}
		}
	}
}
