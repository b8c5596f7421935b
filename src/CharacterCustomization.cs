/*
 * Drives the customization screen by activating this object and starting one or all of the
 * assigned part editors (trousers, shirt, shoes, wristbands, racket, hat, skin, hair), each given
 * the profile, gender and a completion callback. In the full setup each callback sets its part's
 * flag and rechecks all eight, so the static CustomizationFinished event is raised only once every
 * part has reported back. The single-category setup hands the part the raise directly. Hide just
 * deactivates the object again.
 */
using System;
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class CharacterCustomization : MonoBehaviour {
        
        [SerializeField] private CharacterCustomizationTrousers customizationTrousers;
        [SerializeField] private CharacterCustomizationShirt customizationShirt;
        [SerializeField] private CharacterCustomizationShoes customizationShoes;
        [SerializeField] private CharacterCustomizationWristbands customizationWristbands;
        [SerializeField] private CharacterCustomizationRacket customizationRacket;
        [SerializeField] private CharacterCustomizationHat customizationHat;
        [SerializeField] private CharacterCustomizationSkin customizationSkin;
        [SerializeField] private CharacterCustomizationHair customizationHair;

        /// <summary>
        /// One flag per part, set by that part's completion callback in the full Init; all eight
        /// must be true before the finish event fires. An editor left unassigned is never started
        /// and so never calls back, which keeps its flag false and the event from being raised.
        /// </summary>
        private bool finishedTrousers;
        private bool finishedShirts;
        private bool finishedShoes;
        private bool finishedWristbands;
        private bool finishedRacket;
        private bool finishedHat;
        private bool finishedSkin;
        private bool finishedHair;


        /// <summary>
        /// Static, so it is shared by every instance of this component; listeners assign or combine
        /// handlers here and are invoked with no arguments when customization finishes.
        /// </summary>
        public static Action CustomizationFinished { get; set; }

        void Awake () {
        }

        public void Init(WelnoNexProfileBaseData profile, CustomizationGender gender) 
        {
            gameObject.SetActive (true);

            // Flags are cleared before any part is started: if a part calls back during its own
            // Init, clearing afterwards would wipe that report.
            finishedTrousers = finishedShirts = finishedShoes = finishedWristbands = finishedRacket = finishedHat = finishedSkin = finishedHair = false;

            // Each lambda marks its own part and then rechecks, e.g. after seven callbacks the
            // check still fails and the eighth one raises the event.
            InitTrousers (profile, gender, () => { finishedTrousers = true; CheckEverythingFinished (); });
            InitShirts (profile, gender, () => { finishedShirts = true; CheckEverythingFinished (); });
            InitShoes (profile, gender, () => { finishedShoes = true; CheckEverythingFinished (); });
            InitWristbands (profile, gender, () => { finishedWristbands = true; CheckEverythingFinished (); });
            InitRacket (profile, gender, () => { finishedRacket = true; CheckEverythingFinished (); });
            InitHat (profile, gender, () => { finishedHat = true; CheckEverythingFinished (); });
            InitSkin (profile, gender, () => { finishedSkin = true; CheckEverythingFinished (); });
            InitHair (profile, gender, () => { finishedHair = true; CheckEverythingFinished (); });
        }

        public void Init(WelnoNexProfileBaseData profile, CustomizationGender gender, CustomizationCategories category) 
        {
            gameObject.SetActive (true);

            // Only the chosen part is started, and its callback raises the finish event directly
            // without touching the flags. Skin instead restarts every part through the full Init,
            // so finishing waits on all eight. Racket has no case, and any value without a case
            // only activates the object.
            switch (category) 
            {
                case CustomizationCategories.Trousers: InitTrousers (profile, gender, NotifyCustomizationFinished); break;
                case CustomizationCategories.Shirts: InitShirts (profile, gender, NotifyCustomizationFinished); break;
                case CustomizationCategories.Shoes: InitShoes (profile, gender, NotifyCustomizationFinished); break;
                case CustomizationCategories.Wristbands: InitWristbands (profile, gender, NotifyCustomizationFinished); break;
                case CustomizationCategories.Hats: InitHat (profile, gender, NotifyCustomizationFinished); break;
                case CustomizationCategories.Skin: Init (profile, gender); break;
                case CustomizationCategories.Hair: InitHair (profile, gender, NotifyCustomizationFinished); break;

            }
        }

        /// <summary>
        /// Each of these helpers skips a part whose editor is not assigned, using Unity's object
        /// truth test, which is also false for a destroyed object.
        /// </summary>
        private void InitTrousers(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback) {
            if (customizationTrousers) {
                customizationTrousers.Init (profile, gender, callback);
            }
        }

        private void InitShirts(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback) {
            if (customizationShirt) {
                customizationShirt.Init (profile, gender, callback);
            }
        }

        private void InitShoes(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback) {
            if (customizationShoes) {
                customizationShoes.Init (profile, gender, callback);
            }
        }

        private void InitWristbands(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback) {
            if (customizationWristbands) {
                customizationWristbands.Init (profile, gender, callback);
            }
        }

        private void InitRacket(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback) {
            if (customizationRacket) {
                customizationRacket.Init (profile, gender, callback);
            }
        }

        private void InitHat(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback) {
            if (customizationHat) {
                customizationHat.Init (profile, gender, callback);
            }
        }

        private void InitSkin(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback) {
            if (customizationSkin) {
                customizationSkin.Init (profile, gender, callback);
            }
        }

        private void InitHair(WelnoNexProfileBaseData profile, CustomizationGender gender, Action callback) {
            if (customizationHair) {
                customizationHair.Init (profile, gender, callback);
            }
        }

        /// <summary>
        /// Called after every flag change in the full Init; it raises the event on the call that
        /// sets the last missing flag.
        /// </summary>
        void CheckEverythingFinished() {
            if (finishedTrousers && finishedShirts && finishedShoes && finishedWristbands && finishedRacket && finishedHat && finishedSkin && finishedHair) {
                NotifyCustomizationFinished ();
            }
        }

        void NotifyCustomizationFinished() {
            // Null when nobody has subscribed; the check keeps the raise from throwing.
            if (CustomizationFinished != null) {
                CustomizationFinished ();
            }
        }

        public void Hide ()
        {
            gameObject.SetActive (false);
        }
    }
}
