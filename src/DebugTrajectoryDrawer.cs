/*
 * Records the object's position every frame into the newest trajectory and redraws every kept
 * trajectory as debug lines. At most two are kept, and the oldest is dropped when a third starts.
 * Nothing is recorded before the first StartNewTrajectory call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugTrajectoryDrawer : MonoBehaviour
{
	private struct TrajectoryInfo
	{
		public Color 		color;
		public List<Vector3>	pos;
		public TrajectoryInfo(Color color)
			{
				this.color 	= color;

				pos 	= new List<Vector3>();
			}
	}		
			
	private const int MAX_TRAJECTORIES_NUM = 2;

	private List<TrajectoryInfo> trajectories = new List<TrajectoryInfo>();

	public void StartNewTrajectory(Color color)
		{
			trajectories.Add(new TrajectoryInfo(color));

			while (trajectories.Count > MAX_TRAJECTORIES_NUM)
				trajectories.RemoveAt(0);
		}

	void Update ()
		{
			if (trajectories.Count == 0)
				return;
			// The list indexer returns a copy of the struct, but the copy shares the same List, so
			// Add reaches the stored trajectory.
			trajectories[trajectories.Count-1].pos.Add(transform.position);

			for (int i = 0; i < trajectories.Count; i++)
			{
				for (int j = 1; j < trajectories[i].pos.Count; j++)
				{
					Vector3 pos1 = trajectories[i].pos[j-1];
					Vector3 pos2 = trajectories[i].pos[j];

					Debug.DrawLine(pos1, pos2, trajectories[i].color);
				}
			}
		}

}
