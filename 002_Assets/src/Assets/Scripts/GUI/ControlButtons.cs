using UnityEngine;

public class ControlButtons : MonoBehaviour {
	private GameStateManager gameStateManager;

	private UISprite letterBoxBottomSpriteManager;
	private UISprite letterBoxTopSpriteManager;

	private float deltaRotation;

	private GameStateManager.GAME_STATE gameState;

	public void Awake() {
		Transform letterBoxBottom = transform.Find("LetterboxBottom");
		letterBoxBottomSpriteManager = letterBoxBottom.GetComponent<UISprite>();
		
		Transform letterBoxTop = transform.Find("LetterboxTop");
		letterBoxTopSpriteManager = letterBoxTop.GetComponent<UISprite>();

		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();
	}

	public void MyUpdate () {
		gameState = gameStateManager.currentGameState;

		if (gameState == GameStateManager.GAME_STATE.INTRO1) {
			SetLetterBoxAlpha(0);
		}
	}

	public void SetLetterBoxAlpha(float percent) {

		if( percent > 0f && !letterBoxTopSpriteManager.enabled ) {
			letterBoxTopSpriteManager.enabled = true;
			letterBoxBottomSpriteManager.enabled = true;
		}
		else if( percent <= 0f && letterBoxTopSpriteManager.enabled ) {
			letterBoxTopSpriteManager.enabled = false;
			letterBoxBottomSpriteManager.enabled = false;
		}
		
		Color mainColor = letterBoxBottomSpriteManager.color;

		mainColor.a = percent * .75f;
		
		letterBoxBottomSpriteManager.color = mainColor;
		letterBoxTopSpriteManager.color = mainColor;
	}
}
