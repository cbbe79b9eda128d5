/*
 * Blurs the camera view without a full-size copy. OnPreCull points the camera at a downsampled
 * temporary texture so the scene renders small. OnPostRender then puts the target back to the
 * screen, blurs that texture according to renderMode and releases it. The two must run in that
 * order each frame, since rt is only set in OnPreCull.
 */
using UnityEngine;

namespace SuperBlur
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("Effects/Super Blur Fast", -1)]
    public class SuperBlurFast : SuperBlurBase
    {
        private Camera m_Camera;
        private RenderTexture rt;

        private void OnEnable()
        {
            m_Camera = GetComponent<Camera>();
        }

        private void OnPreCull()
        {
            var isInvalidMaterial = blurMaterial == null || UIMaterial == null;

            // Don't do anything if resources are not setup
            if (isInvalidMaterial) return;

            var rtW = Screen.width >> downsample;
            var rtH = Screen.height >> downsample;
            // The 24-bit depth buffer lets the camera depth-test while rendering into this
            // texture.
            rt = RenderTexture.GetTemporary(rtW, rtH, 24);
            m_Camera.targetTexture = rt;
        }

        private void OnPostRender()
        {
            var isInvalidMaterial = blurMaterial == null || UIMaterial == null;

            // Don't do anything if resources are not setup
            if (isInvalidMaterial) return;

            // Reset before blurring so the camera draws to the screen again and rt can be read.
            m_Camera.targetTexture = null;

            if (renderMode == RenderMode.Background)
            {
                Blur(rt, null);
            }
            else if (renderMode == RenderMode.UI)
            {
                Blur(rt, rt);
                UIMaterial.SetTexture(Uniforms._BackgroundTexture, rt);
                // Also draws rt to the screen through blurMaterial pass 0.
                Graphics.Blit(rt, null, blurMaterial, 0);
            }
            else if (renderMode == RenderMode.OnlyUI)
            {
                Blur(rt, rt);
                UIMaterial.SetTexture(Uniforms._BackgroundTexture, rt);
            }
           
            RenderTexture.ReleaseTemporary(rt);
        }
    }
}
