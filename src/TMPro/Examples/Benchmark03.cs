/*
 * Spawns a configurable number of text objects at start-up, each showing a single yellow "@" at
 * the world origin, rendered with either TextMeshPro or the legacy TextMesh depending on
 * SpawnType.
 */
using UnityEngine;
using TMPro;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {

        public int SpawnType = 0;       // 0 = TMP, otherwise regular
        public int NumberOfNPC = 12;

        /// <summary>
        /// Needed only when SpawnType is non-zero; if left unassigned, reading its material in
        /// Start throws NullReferenceException.
        /// </summary>
        public Font TheFont;             // Get Reference to Font Asset.

        private void Awake()
        {
        }

        /// <summary>
        /// Runs once; with NumberOfNPC at zero or below the loop body never executes and nothing is
        /// spawned, and every object is placed at (0,0,0), so they all overlap.
        /// </summary>
        void Start()
        {
            // Spawn new NPC objects.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // Spawn NPC
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro TMP_Compononent = go.AddComponent<TextMeshPro>();
                    TMP_Compononent.alignment = TextAlignmentOptions.Center;
                    TMP_Compononent.fontSize = 96;
                    TMP_Compononent.text = "@";
                    // Color32 channels run 0 to 255, so this is fully opaque yellow; both branches
                    // use the same size, text and color.
                    TMP_Compononent.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // The TextMesh draws through the object's Renderer, so that renderer is given
                    // the font's material to match the font assigned on the next line.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";
                }
            }
        }


    }
}
