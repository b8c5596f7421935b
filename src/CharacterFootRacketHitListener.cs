/*
 * Spawns the effect prefab at the left or right hit point when ReportFootRacketHit receives "left"
 * or "right", but only on clay courts; any other string is logged as an error and spawns nothing.
 */
using UnityEngine;

public class CharacterFootRacketHitListener : MonoBehaviour {
	[SerializeField]
	private Transform leftRacketHitRoot;
	[SerializeField]
	private Transform rightRacketHitRoot;

	[SerializeField]
	private GameObject vfxPrefab;

	private void Awake() {
	}

	private void ReportFootRacketHit(string parameter) {
		if (Selrolor.WelnoNex.InOutGameExchangeLayer.SurfaceType != Selrolor.WelnoNex.CourtSurfaceType.Clay) {
			return;
		}

		Transform hitRoot = null;
		if (parameter == "left") {
			hitRoot = leftRacketHitRoot;
		} else if (parameter == "right") {
			hitRoot = rightRacketHitRoot;
		} else {
			Debug.LogError("Unknown parameter: " + parameter);
		}

		if (hitRoot) {
			Instantiate(vfxPrefab, hitRoot.position, Quaternion.identity);
		}
	}
}
