/*
 * Keeps a list of Setting entries supplied once and looks values up by label, falling back to a
 * default when the label is absent. InitializeSettingsManager must run before the Find-based
 * getters, which use Settings directly; TryGetSettingWithLabel accepts a null list and reports not
 * found.
 */
using System;
using System.Collections.Generic;
using Selrolor.Belvinia.Entities;

namespace Selrolor.WelnoNex.BelviniaServices
{
    public class SettingsManager
    {
        #region Public Fields
        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public List<Setting> Settings { get; private set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Initializes the settings manager.
        /// </summary>
        /// <param name="settings">Settings.</param>
        public void InitializeSettingsManager(List<Setting> settings)
        {
            // Keeps the caller's list reference, so later changes to that list are seen by every
            // lookup.
            Settings = settings;
        }

        public float GetGachaBagDiscount(float defaultValue = 0.2f)
        {
            // Find returns the first Setting whose Label matches exactly, or null, and null
            // selects the default.
            var setting = Settings.Find(item => item.Label == "GachaBagDiscount");
            if (setting != null)
            {
                // Parsed with the invariant culture, so a stored "0.15" reads as 0.15 on any
                // device locale, including those that use a comma as the decimal mark.
                return Convert.ToSingle(setting.Content.Data, System.Globalization.CultureInfo.InvariantCulture);
            }
            return defaultValue;
        }

        public uint GetDuplicateItemCompensation(uint defaultValue = 1000)
        {
            var setting = Settings.Find(item => item.Label == "DuplicateItemCompensation");
            if (setting != null)
            {
                // Non-numeric data, or data outside the uint range, makes Convert throw instead of
                // returning the default.
                return Convert.ToUInt32(setting.Content.Data);
            }
            return defaultValue;
        }

        public uint GetDuplicateVIPItemCompensation(uint defaultValue = 1)
        {
            var setting = Settings.Find(item => item.Label == "DuplicateVIPItemCompensation");
            if (setting != null)
            {
                return Convert.ToUInt32(setting.Content.Data);
            }
            return defaultValue;
        }

        public string GetCurrentTournamentSeason()
        {
            // Goes through TryGetSettingWithLabel, so unlike the getters above it also falls back
            // when Settings was never initialized.
            if (TryGetSettingWithLabel("v1.24_CurrentTournament", out Setting setting))
            {
                // The as cast gives null when the stored data is not a string, so such an entry
                // returns null rather than the fallback season.
                return setting.Content.Data as string;
            }
            else
            {
                return TournamentSeason.WELNONEX_SEASON;
            }
        }

        /// <summary>
        /// Out variable will be null if not found.
        /// </summary>
        /// <param name="label"></param>
        /// <param name="setting"></param>
        /// <returns></returns>
        public bool TryGetSettingWithLabel(string label, out Setting setting)
        {
            if (Settings != null)
            {
                // Linear scan in list order; when labels repeat, the first match wins, as with
                // List.Find above.
                for (int i = 0; i < Settings.Count; i++)
                {
                    if (Settings[i].Label == label)
                    {
                        setting = Settings[i];
                        return true;
                    }
                }
            }

            setting = null;
            return false;
        }
        #endregion
    }
}
