// Stand-in for the waypoint mover package (HOTween): only its namespace and the hoMove component.
using UnityEngine;

namespace Holoville.HOTween
{
}

public class hoMove : MonoBehaviour
{
}
