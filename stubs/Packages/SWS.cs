// Stand-in for Simple Waypoint System (SWS.splineMove): moves straight from waypoint to waypoint at a fixed
// speed and loops back to the first one, instead of following a tweened spline.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public Transform[] waypoints;
		public float speed = 5;
		public bool moving;
		public bool paused;
		public int currentPoint;
		public bool onStart;

		void Start()
		{
			if (onStart)
			{
				StartMove();
			}
		}

		// Places the object on waypoint 0 and heads for the next one.
		public void StartMove()
		{
			if (waypoints == null || waypoints.Length == 0)
			{
				return;
			}
			transform.position = waypoints[0].position;
			currentPoint = waypoints.Length > 1 ? 1 : 0;
			moving = true;
			paused = false;
		}

		public void Pause()
		{
			paused = true;
		}

		public void Resume()
		{
			paused = false;
		}

		void Update()
		{
			if (!moving || paused || waypoints == null || waypoints.Length == 0)
			{
				return;
			}
			Vector3 target = waypoints[currentPoint].position;
			transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
			if (transform.position == target)
			{
				currentPoint = (currentPoint + 1) % waypoints.Length;
			}
		}
	}
}
