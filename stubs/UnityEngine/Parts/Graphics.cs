// Stands in for UnityEngine's textures, materials and Graphics.Blit; nothing is drawn.
namespace UnityEngine;

public enum RenderTextureFormat { Default }

public class Texture : Object
{
	public int width, height;
}

public class RenderTexture : Texture
{
	public RenderTextureFormat format;

	public static RenderTexture GetTemporary(int width, int height, int depth = 0, RenderTextureFormat format = 0)
		=> new RenderTexture { width = width, height = height, format = format };
	public static void ReleaseTemporary(RenderTexture texture) { }
}

public class Material : Object
{
	public void SetTexture(string name, Texture texture) { }
}

public static class Graphics
{
	/// <summary>
	/// Blit does nothing in this stub, unlike Unity, which copies source into dest through the
	/// material.
	/// </summary>
	public static void Blit(Texture source, RenderTexture dest, Material material = null, int pass = -1) { }
}
