/*
 * Clears any existing children under the content transform, then creates one prefab entry per
 * achievement from the achievement manager and initializes each with its achievement. Finally it
 * writes a "completed / total" progress label.
 */
using UnityEngine;
using TMPro;

namespace Selrolor.WelnoNex.UI
{
    public class AchievementWindowController : MonoBehaviour
    {
        [SerializeField] private Transform achievementPrefab;
        [SerializeField] private Transform content;
        [SerializeField] private TextMeshProUGUI progress;
        private void Start()
        {
            DestroyElements();
            
            var achievements = UserDataManager.Instance.AchievementManager.Achievements;

            foreach (var achievement in achievements)
            {
                Transform instance = Instantiate(achievementPrefab);
                // Passing false keeps the prefab's local position, scale and anchors instead of
                // preserving its world position under the new parent.
                instance.SetParent(content, false);
                instance.GetComponent<AchievementUI>().Init(achievement);
            }

            progress.text = string.Format("{0} / {1}", UserDataManager.Instance.AchievementManager.GetCompletedAchievements().ToString(), achievements.Count.ToString());
        }

        private void DestroyElements()
        {
            foreach (Transform child in content)
            {
                // Destroy takes effect at the end of the frame, so these children still exist
                // while Start adds the new entries below.
                Destroy(child.gameObject);
            }
        }
    }
}
