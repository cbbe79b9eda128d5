// Stands in for UnityEngine.ParticleSystem: keeps whether it plays and its start colour.
namespace UnityEngine;

public class ParticleSystem : Component
{
	public MinMaxGradient startColor = new MinMaxGradient { color = Color.white };

	public bool isPlaying { get; private set; }
	public MainModule main => new MainModule { system = this };

	public void Play() => isPlaying = true;

	public struct MainModule
	{
		internal ParticleSystem system;
		public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
	}

	public struct MinMaxGradient
	{
		public Color color;
	}
}
