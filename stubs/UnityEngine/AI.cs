// Stand-in for the Unity engine (UnityEngine.AI): not Unity's code, only the member these scripts
// set. There is no navigation mesh: the destination is only kept.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
    }
}
