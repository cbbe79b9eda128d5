/*
 * Camera image effect that copies each rendered frame into a smaller temporary texture and blurs
 * it. Depending on renderMode, the result goes onto the screen or into UIMaterial's background
 * texture.
 */
using UnityEngine;

namespace SuperBlur
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("Effects/Super Blur", -1)]
    public class SuperBlur : SuperBlurBase
    {
        // Called by camera to apply image effect
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            var isInvalidMaterial = blurMaterial == null || UIMaterial == null;

            // Don't do anything if resources are not setup
            if (isInvalidMaterial) return;

            // Each downsample step halves a side: 1920x1080 with downsample 2 gives 480x270.
            var rtW = source.width >> downsample;
            var rtH = source.height >> downsample;
            var rt = RenderTexture.GetTemporary(rtW, rtH, 0, source.format);

            Graphics.Blit(source, rt);

            if (renderMode == RenderMode.Background)
            {
                Blur(rt, destination);
            }
            else if (renderMode == RenderMode.UI)
            {
                Blur(rt, rt);
                UIMaterial.SetTexture(Uniforms._BackgroundTexture, rt);
                // UI mode shows the unblurred frame; the blurred copy reaches the screen only
                // through UIMaterial.
                Graphics.Blit(source, destination);
            }
            else if (renderMode == RenderMode.OnlyUI)
            {
                // OnlyUI never writes destination.
                Blur(rt, rt);
                UIMaterial.SetTexture(Uniforms._BackgroundTexture, rt);
            }

            RenderTexture.ReleaseTemporary(rt);
        }
    }
}
