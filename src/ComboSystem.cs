/*
 * Counts consecutive accurate returns and maps the streak to a score multiplier; an inaccurate
 * return, a miss or Reset zeroes the streak.
 */
using UnityEngine;

namespace Selrolor.WelnoNex {
	public class ComboSystem {
		private const bool COMBO_LOGS_ENABLED = false;

		private int currentStreak;

		private readonly float[] multipliers = new float[] {
			1f,
			1.2f,
			2f,
			4.5f,
			8f,
			16f,
			20f,
			100f
		};

		public void Reset() {
			currentStreak = 0;
		}

		public void OnAccurateReturn() {
			currentStreak++;
		}

		public void OnInaccurateReturn() {
			currentStreak = 0;
		}

		public void OnMiss() {
			currentStreak = 0;
		}

		public float CurrentMultiplier {
			get {
				// Streaks longer than the table reuse its last entry: a streak of 3 gives 4.5, and
				// any streak of 7 or more gives 100.
				int clampedsStreak = Mathf.Clamp(currentStreak, 0, multipliers.Length - 1);
				return multipliers[clampedsStreak];
			}
		}

		public int CurrentStreakLength {
			get {
				return currentStreak;
			}
		}
	}
}
