/*
 * A money pickup that also plays a coin sound and adds gacha tokens.
 */
using UnityEngine;

public class GachaToken : Money
{
	public override void Collect()
	{
		base.Collect();
		Audio.AudioManager.Play(AudioTag.SFX_CollectGachaCoin);
		ScoreManager.GachaToken += gatchaAmout;
	}
}
