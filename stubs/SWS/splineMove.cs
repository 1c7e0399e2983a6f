// Small working replacement for the SWS path-following package (SWS.splineMove), written from how
// these scripts use it, not from the package's code. It moves straight from waypoint to waypoint.
using UnityEngine;

namespace SWS
{
    /// <summary>
    /// Moves its object along <see cref="pathContainer"/> at <see cref="speed"/> units per second,
    /// facing where it goes, and stops at the last waypoint or when the path is destroyed.
    /// </summary>
    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5.0f;
        [HideInInspector]
        public int currentPoint;
        [HideInInspector]
        public Vector3[] waypoints;
        /// <summary>
        /// Starts the move in Start, once a path has been set.
        /// </summary>
        public bool onStart;

        private bool moving;

        void Start()
        {
            if (onStart && pathContainer)
            {
                StartMove();
            }
        }

        /// <summary>
        /// Places the object on waypoint 0 and sets off toward waypoint 1.
        /// </summary>
        public void StartMove()
        {
            Transform path = pathContainer.transform;
            waypoints = new Vector3[path.childCount];
            for (int i = 0; i < waypoints.Length; i++)
            {
                waypoints[i] = path.GetChild(i).position;
            }
            transform.position = waypoints[0];
            currentPoint = 0;
            moving = waypoints.Length > 1;
        }

        /// <summary>
        /// 0 halts the object where it is; a positive value moves it on at that speed.
        /// </summary>
        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        void Update()
        {
            if (!pathContainer)
            {
                moving = false;
            }
            if (!moving || speed <= 0.0f)
            {
                return;
            }
            float step = speed * Time.deltaTime;
            while (step > 0.0f && moving)
            {
                Vector3 target = waypoints[currentPoint + 1];
                Vector3 toTarget = target - transform.position;
                float distance = toTarget.magnitude;
                if (distance > 1e-5f)
                {
                    transform.rotation = Quaternion.LookRotation(toTarget, Vector3.up);
                }
                if (step < distance)
                {
                    transform.position = transform.position + toTarget * (step / distance);
                    step = 0.0f;
                }
                else
                {
                    transform.position = target;
                    step -= distance;
                    currentPoint++;
                    moving = currentPoint < waypoints.Length - 1;
                }
            }
        }
    }
}
