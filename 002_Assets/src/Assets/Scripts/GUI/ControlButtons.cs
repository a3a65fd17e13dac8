/*
 * Fades a pair of letterbox bars in and out. The game state is read only when something calls
 * MyUpdate, and during INTRO1 each such call hides the bars.
 */
using UnityEngine;

public class ControlButtons : MonoBehaviour {
	private GameStateManager gameStateManager;

	private UISprite letterBoxBottomSprite;
	private UISprite letterBoxTopSprite;

	private float deltaRotation;

	private GameStateManager.GAME_STATE gameState;

	public void Awake() {
		Transform letterBoxBottom = transform.Find("LetterboxBottom");
		letterBoxBottomSprite = letterBoxBottom.GetComponent<UISprite>();
		
		Transform letterBoxTop = transform.Find("LetterboxTop");
		letterBoxTopSprite = letterBoxTop.GetComponent<UISprite>();

		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
	}

	public void MyUpdate () {
		gameState = gameStateManager.currentGameState;

		if (gameState == GameStateManager.GAME_STATE.INTRO1) {
			SetLetterBoxAlpha(0);
		}
	}

	public void SetLetterBoxAlpha(float percent) {

		// The top sprite's enabled flag stands for both bars, so the sprites are toggled only when
		// percent crosses zero.
		if( percent > 0f && !letterBoxTopSprite.enabled ) {
			letterBoxTopSprite.enabled = true;
			letterBoxBottomSprite.enabled = true;
		}
		else if( percent <= 0f && letterBoxTopSprite.enabled ) {
			letterBoxTopSprite.enabled = false;
			letterBoxBottomSprite.enabled = false;
		}
		
		Color mainColor = letterBoxBottomSprite.color;

		// Alpha is capped at 0.75 of percent: 1 gives 0.75, and 0.5 gives 0.375.
		mainColor.a = percent * .75f;
		
		letterBoxBottomSprite.color = mainColor;
		letterBoxTopSprite.color = mainColor;
	}
}
