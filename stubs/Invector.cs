// Stand-in for the Invector AI asset, which can't be had here: only the health that kickScript
// lowers.
using UnityEngine;

namespace Invector
{
    public class v_AIController : MonoBehaviour
    {
        public float currentHealth;
    }
}
