/*
 * Cycles a loading caption on the attached TextMeshPro text, localizing each key through I2 and
 * holding it for a random 1 to 3 seconds. Start shows the mandatory keys first, in order and once
 * each. When the last one's timer runs out, Update switches to the shuffled random keys, which
 * then loop without end. With no random keys the component disables itself and the last mandatory
 * line stays; with no keys at all the GameObject is deactivated.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using I2.Loc;

namespace Selrolor.WelnoNex
{
	[RequireComponent(typeof(TextMeshProUGUI))]
	public class InitialLoadingText : MonoBehaviour
	{
		private enum DisplayMode
		{
			Mandatory,
			Random
		}
		private const float TIME_BETWEEN_LINES_MIN = 1f;
		private const float TIME_BETWEEN_LINES_MAX = 3f;

		private List<string> mandatoryLines = new List<string>()
		{
			"INITIAL_LOADING_CONNECTING",
			"INITIAL_LOADING_DOWNLOADING_PROFILE"
		};

		private List<string> randomLines = new List<string>()
		{
			"INITIAL_LOADING_UNCOVERING_COURTS",
			"INITIAL_LOADING_SWEEPING_LINES",
			"INITIAL_LOADING_CHECKING_NET",
			"INITIAL_LOADING_WELCOMING_CROWD"
		};

		private DisplayMode displayMode;
		private int currentLine;
		private float timer;
		private float timeBetweenLines;

		private void Start()
		{
			if (mandatoryLines.Count > 0)
			{
				StartMandatoryDisplay();
			}
			else if (randomLines.Count > 0)
			{
				StartRandomDisplay();
			}
			else
			{
				gameObject.SetActive(false);
			}
		}

		private void Update()
		{
			if (timer > 0f)
			{
				timer -= Time.deltaTime;
			}
			else if (displayMode == DisplayMode.Mandatory)
			{
				// Reached only after the last mandatory line's timer has expired, so every
				// mandatory line gets its full interval.
				if (currentLine == mandatoryLines.Count - 1)
				{
					if (randomLines.Count > 0)
					{
						StartRandomDisplay();
					}
					else
					{
						enabled = false;
					}
				}
				else
				{
					currentLine++;
					UpdateText(mandatoryLines[currentLine]);
				}
			}
			else if (displayMode == DisplayMode.Random)
			{
				// Wrapping to 0 replays the same shuffled order; the list is shuffled only when
				// random mode starts.
				if (currentLine == randomLines.Count - 1)
				{
					currentLine = 0;
					UpdateText(randomLines[currentLine]);
				}
				else
				{
					currentLine++;
					UpdateText(randomLines[currentLine]);
				}
			}
		}

		private void StartMandatoryDisplay()
		{
			currentLine = 0;
			displayMode = DisplayMode.Mandatory;
			UpdateText(mandatoryLines[currentLine]);
		}

		private void StartRandomDisplay()
		{
			currentLine = 0;
			System.Random rnd = new System.Random();
			// Sorting by a random key per element shuffles the list once per call.
			randomLines = randomLines.OrderBy(x => rnd.Next()).ToList();
			displayMode = DisplayMode.Random;
			UpdateText(randomLines[currentLine]);
		}

		private void UpdateText(string text)
		{
			GetComponent<TextMeshProUGUI>().text = ScriptLocalization.Get(text);
			// Random.Range with floats can return either bound, so each line lasts between 1 and 3
			// seconds inclusive.
			timer = Random.Range(TIME_BETWEEN_LINES_MIN, TIME_BETWEEN_LINES_MAX);
		}
	}
}
