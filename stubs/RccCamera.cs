// Stand-in for the RCC chase camera: only its distance and height.
using UnityEngine;

public class RccCamera : MonoBehaviour
{
    public float distance, height;
}
