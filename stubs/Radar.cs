// Stand-in for the radar (minimap) package: its two components, which display nothing here.
using UnityEngine;

public class RadarSystem : MonoBehaviour
{
}

public class MapMarker : MonoBehaviour
{
}
