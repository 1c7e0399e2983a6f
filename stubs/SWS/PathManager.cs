// Small working replacement for the SWS path-following package (SWS.PathManager), written from how
// these scripts use it, not from the package's code.
using UnityEngine;

namespace SWS
{
    /// <summary>
    /// A path whose waypoints are its child transforms, in order.
    /// </summary>
    public class PathManager : MonoBehaviour
    {
    }
}
