/*
 * Shows its check mark once the claimed-days count reaches Sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardItem : MonoBehaviour
{
	public int Sequence;
	public Image CheckMark;
	public void UpdateGet(int sequence)
	{
		CheckMark.enabled = sequence >= Sequence;
	}
}
