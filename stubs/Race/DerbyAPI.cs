// Stand-in for the outside racing kit the race scripts drive (namespace DerbyAPISpace). Not the kit itself:
// the race issue fills in the members the game calls.
namespace DerbyAPISpace
{
    public class RaceManager : UnityEngine.MonoBehaviour
    {
    }
}
