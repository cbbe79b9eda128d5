// Stands in for SuperBlur's SuperBlurBase: the settings and blur pass its camera effects share.
using UnityEngine;

namespace SuperBlur;

public enum RenderMode { Background, UI, OnlyUI }

public static class Uniforms
{
	public const string _BackgroundTexture = "_BackgroundTexture";
}

public class SuperBlurBase : MonoBehaviour
{
	public RenderMode renderMode;
	public int downsample = 1;
	public Material blurMaterial, UIMaterial;

	protected void Blur(RenderTexture source, RenderTexture destination) => Graphics.Blit(source, destination, blurMaterial, 0);
}
