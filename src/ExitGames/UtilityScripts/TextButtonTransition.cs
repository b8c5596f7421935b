using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace ExitGames.UtilityScripts
{
    /// <summary>
    /// Attach this script as a parent to a GameObject to make button text transition to another color when the mouse hovers over it
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class TextButtonTransition : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        private Text _text;
        public Color NormalColor = Color.white;
        public Color HoverColor = Color.black;


        public void Awake()
        {
            // RequireComponent guarantees a Text here, so _text is set before any pointer event.
            this._text = this.GetComponent<Text>();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // The colours are read on every event, so Inspector changes apply on the next hover.
            // Exiting sets NormalColor, not the colour the text had before.
            this._text.color = HoverColor;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            this._text.color = NormalColor;
        }
    }
}
