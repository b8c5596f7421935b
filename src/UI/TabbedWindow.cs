/*
 * Manages a row of tabs keyed by the integer values of an enum: InitTabbedWindow pairs tabs with
 * values in array order, highlights the initial tab and fires SwitchedTab, and later clicks move
 * the highlight and fire it again.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Selrolor.WelnoNex.UI
{
    public abstract class TabbedWindow : MonoBehaviour
    {
        [SerializeField]
        protected TabElement[] tabs;

        [HideInInspector]
        public int CurrentTab;

        private Dictionary<int, TabElement> enumTabs = new Dictionary<int, TabElement>();

        /// <summary>
        /// Enum.GetValues returns values sorted by magnitude, so tabs[i] gets the i-th smallest;
        /// e.g. values 6 and 7 give tabs[0] the value 6. A second call throws, because
        /// Dictionary.Add rejects a repeated key.
        /// </summary>
        protected void InitTabbedWindow(Type enumType, int initialTab)
        {
            var enumValues = Enum.GetValues(enumType);

            if (enumValues.Length == tabs.Length)
            {
                for(int tab = 0; tab < tabs.Length; tab++)
                {
                    var enumValue = (int)enumValues.GetValue(tab);
                    tabs[tab].TabNumber = enumValue;
                    tabs[tab].TabClicked += SwitchTab;
                    tabs[tab].SetTabState(enumValue == initialTab);
                    enumTabs.Add(enumValue, tabs[tab]);
                }

                CurrentTab = initialTab;
                SwitchedTab(CurrentTab, enumTabs[CurrentTab].GetTabColor());
            }
            else
            {
                Debug.LogError("Number of tabs and enum values is different");
            }
        }

        protected abstract void SwitchedTab(int number, Color tabColor);

        private void SwitchTab(int number)
        {
            // Clicking the tab that is already current does nothing.
            if (number != CurrentTab)
            {
                MasterAudioHelper.PlayButtonSound();
                enumTabs[CurrentTab].SetTabState(false);
                CurrentTab = number;
                enumTabs[CurrentTab].SetTabState(true);
                SwitchedTab(CurrentTab, enumTabs[CurrentTab].GetTabColor());
            }
        }
    }
}
