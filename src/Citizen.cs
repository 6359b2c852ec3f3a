/*
 * A rescuable citizen that shows a help animation until it is collected, then plays its sound,
 * marks itself on the HUD, and adds to the citizen count and the score.
 */
using UnityEngine;

public class Citizen : Collectable
{
	public int collectScore = 250;

	public SpriteSheetAnimator helpfx;
	private SpawnerCitizen spawner;

	void Start()
	{
		if (transform.parent != null)
		{
			spawner = transform.parent.GetComponent<SpawnerCitizen>();
			if (spawner != null)
			{
			}
			else
			{
				Debug.LogError(gameObject.name + ": Cannot be used without Spawner!", gameObject);
			}
		}
		else
		{
			Debug.LogError(gameObject.name + ": Cannot be used without Spawner!", gameObject);
		}
		CollectFX.gameObject.SetActive(false);
		helpfx.gameObject.SetActive(true);
		helpfx.ChangeTexture("Help");
	}

	public override void Collect()
	{
		helpfx.gameObject.SetActive(false);

		base.Collect();

		Audio.AudioManager.Play(AudioTag.SFX_CitizenCollect);

		// The spawner's citizen ID is shifted down by one for the HUD, so ID 1 marks slot 0.
		HUD.Instance.OnCitizenCollected(spawner.GetCitizenID() - 1);

		ScoreManager.Citizen++;
		ScoreManager.Score += collectScore;

		if (MainCharacter.Instance != null)
		{
			MainCharacter.Instance.OnSaveCitizen();
		}
	}
}
