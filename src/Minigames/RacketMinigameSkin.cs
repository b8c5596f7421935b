/*
 * Asset, created through the RacketMinigame/Skin menu entry, that holds the sprites and colors
 * used to style the racket minigame.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.Minigames
{
	[CreateAssetMenu(fileName = "NewSkin", menuName = "RacketMinigame/Skin")]
	public class RacketMinigameSkin : ScriptableObject 
	{
		public Sprite backgroundSprite;
		public Sprite lightSprite;
		public Color[] rewardColorPalette; 
		public Color backgroundColor;
		public Color dragAreaNormalColor;
		public Color dragAreaAciveColor;
		public Color dragAreaArrowColor;
		public Color gridColor;
	}
}
