using UnityEngine;

// switched on and off by activerun
public class DistanceActive : MonoBehaviour {
}
