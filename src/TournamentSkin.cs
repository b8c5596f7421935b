/*
 * A designer-created asset holding the sprites and colors used to style a tournament screen.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    [CreateAssetMenu(fileName = "NewTournamentSkin", menuName = "Tournament/Skin")]
    public class TournamentSkin : ScriptableObject
    {
        public Sprite backgroundSprite;
        public Sprite cupSprite;
        public Color ribbonColor;
        public Color ringColor;
        public Color nameColor;
        public Color vsColor;
    }
}
