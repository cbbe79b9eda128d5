/*
 * Plays the named sound effect through the static SoundController.PlaySfx.
 */
using UnityEngine;

public class EffectPlayer : MonoBehaviour
{
    public void PlayEffect(string effect)
    {
        SoundController.PlaySfx(effect);
	}
}
