/*
 * The game's texts in its seven languages. lang follows the phone's language: 0 EN, 1 FR, 2 ZH,
 * 3 PT-PT, 4 PT-BR, 5 LT, 6 RU. Line 5 shares the best score and line 6 this run's score; XXX stands
 * for the number.
 */
using System.Globalization;
using UnityEngine;

public class Localizations : MonoBehaviour {
	public static int lang;
	public static GameObject manager;

	public string[][] translations = {
		new string[] {"", "", "", "", "", "My best score is XXX! Can you beat it?", "I just scored XXX! Can you beat it?"},
		new string[] {"", "", "", "", "", "Mon meilleur score est XXX ! Peux-tu le battre ?", "Je viens de marquer XXX ! Peux-tu faire mieux ?"},
		new string[] {"", "", "", "", "", "我的最高分是XXX！你能超过吗？", "我刚得了XXX分！你能超过吗？"},
		new string[] {"", "", "", "", "", "O meu recorde é XXX! Consegues batê-lo?", "Acabei de fazer XXX pontos! Consegues bater?"},
		new string[] {"", "", "", "", "", "Meu recorde é XXX! Você consegue bater?", "Acabei de fazer XXX pontos! Você consegue bater?"},
		new string[] {"", "", "", "", "", "Mano rekordas – XXX! Ar pavyks pagerinti?", "Ką tik surinkau XXX! Ar pavyks pagerinti?"},
		new string[] {"", "", "", "", "", "Мой рекорд – XXX! Сможешь побить?", "Я только что набрал XXX! Сможешь побить?"}
	};

	void Awake () {
		manager = gameObject;
		CultureInfo culture = CultureInfo.CurrentUICulture;
		switch (culture.TwoLetterISOLanguageName) {
		case "fr": lang = 1; break;
		case "zh": lang = 2; break;
		case "pt": lang = culture.Name == "pt-PT" ? 3 : 4; break;
		case "lt": lang = 5; break;
		case "ru": lang = 6; break;
		default: lang = 0; break;
		}
	}
}
