// Stands in for AnimatedDisplacementEffect, the camera's water effect; the stand-in draws nothing.
using UnityEngine;

public class AnimatedDisplacementEffect : MonoBehaviour
{
}
