/*
 * Tints particle systems for pocketed pieces. Black, white and king coins take their colour from
 * the current theme, while the striker uses a colour set in the inspector. Each setter changes the
 * given system in place and returns the same object, so calls can be chained. Awake puts the
 * component in a static field, and each later Awake overwrites it.
 */
using UnityEngine;

public class FXManager : MonoBehaviour {
	public static FXManager instance;

	[Header("Pockect Effect")]
	public Color colorStrikerPocketedFX;

	[Header("Aniamtion Curves")]
	public AnimationCurve uiTransitionCurve;
	public AnimationCurve mainTextAnimationCurve;

	void Awake(){
		instance = this;
	}

	public ParticleSystem SetPocketedEffect(Tag.Carrom.CoinType type, ParticleSystem tempEffectObject){

		switch(type){
		// NONE, and any type not listed, leaves the start colour as it was.
		case Tag.Carrom.CoinType.NONE:
			break;
		case Tag.Carrom.CoinType.BLACK:
			tempEffectObject.startColor = Tag.Carrom.ThemeManager.Instance.CurrentTheme.colorBlackCoin;
			break;
		case Tag.Carrom.CoinType.WHITE:
			tempEffectObject.startColor = Tag.Carrom.ThemeManager.Instance.CurrentTheme.colorWhiteCoin;
			break;
		case Tag.Carrom.CoinType.KING:
			tempEffectObject.startColor = Tag.Carrom.ThemeManager.Instance.CurrentTheme.colorKingCoin;
			break;
		}

		return tempEffectObject;
	}

	public ParticleSystem SetStrikerEffect(ParticleSystem tempEffectObject){
		tempEffectObject.startColor = colorStrikerPocketedFX;
		return tempEffectObject;
	}
}
