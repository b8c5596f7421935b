/*
 * Runtime record of one picture reward, built by the data provider with statuses derived from its
 * linked level.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.DataStructures
{
	public class PictureInfo
	{
		public string PictureId;

		public PictureStatus CurrentStatus;
		public PictureStatus TargetStatus;

		public Sprite IconImage;
		public string TitleTextLocalized = string.Empty;
	}
}
