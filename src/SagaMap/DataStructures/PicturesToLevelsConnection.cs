/*
 * Asset linking levels to pictures; the data provider turns each entry whose level was loaded into
 * a PictureInfo.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.DataStructures
{
	[CreateAssetMenu(fileName = "PicturesToLevelsConnection", menuName = "SagaMap/PicturesToLevelsConnection", order = 1)]
	public class PicturesToLevelsConnection : ScriptableObject
	{
		[System.Serializable]
		public class Connection
		{
			public int levelIndex;
			public Sprite pictureIcon;
			/// <summary>
			/// Used as the picture dictionary key, so it must be unique across entries.
			/// </summary>
			public string pictureId = string.Empty;
			public string titleLocKey = string.Empty;
		}

		public Connection[] connections;
	}
}
