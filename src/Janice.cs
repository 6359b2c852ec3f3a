/*
 * The end-of-level machine. When the character enters its trigger, it awards the exit score, swaps
 * in the gumball sprite, fires the exit animation and shakes. When the shake completes it starts
 * the Activate animation, and the end of that animation opens the win prompt. Entry is ignored
 * while the level is already ending.
 */
using System;
using UnityEngine;

public class Janice : MonoBehaviour
{
	private SpriteSheetAnimator spriteAnimator;
	private SpriteRenderer spriteRenderer;

    public Sprite gumballIn;
    [SerializeField]
    private Animator exitAnimator;
    [SerializeField]
    private bool isHardJanice;

	public Vector3 shakeAmount = Vector3.one;
	/// <summary>
	/// The number of seconds the shake lasts; it plays once, with no loop.
	/// </summary>
	public float shakeDuration = 1;
	public iTween.EaseType shakeEaseType = iTween.EaseType.easeInOutQuad;

	/// <summary>
	/// Points added to the score each time Enter runs.
	/// </summary>
	public int exitScore = 1000;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
		spriteAnimator = GetComponent<SpriteSheetAnimator>();
	}

	void Start()
	{
		if (transform.parent != null)
		{
			Spawner spawner = transform.parent.GetComponent<Spawner>();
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
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (MainCharacter.Instance.EndingLevel()) { return; }

		if (coll.gameObject.layer == LayerMask.NameToLayer("Character"))
		{
            // The hard-machine achievement counts only for a hard machine, once the tutorial is complete.
            if( isHardJanice && MainCharacter.Instance.IsTutorialComplete )
			{
				Manager<AchievementManager>.Instance.LogUseHardJanice();
			}

			MainCharacter.Instance.EnterJanice();
			Enter();
		}
	}

	public void Enter()
	{
        exitAnimator.SetTrigger("Exit");
		ScoreManager.Score += exitScore;

		spriteRenderer.sprite = gumballIn;
		Audio.AudioManager.Play(AudioTag.SFX_Janice);

		// iTween calls ShakeCompleted by name on this object when the shake ends, so renaming that
		// method breaks the chain that leads to the win prompt.
		iTween.ShakePosition(gameObject, iTween.Hash(
			"amount", shakeAmount,
			"time", shakeDuration,
			"easeType", shakeEaseType,
			"loopType", iTween.LoopType.none,
			"oncompletetarget", gameObject,
			"oncomplete", "ShakeCompleted"
		));
	}

	void ShakeCompleted()
	{
		spriteAnimator.ChangeTexture("Activate", MoveCompleted);
	}

	void MoveCompleted(String animationName)
	{
		UI.UIManager.ShowView<ResultPromptWin>(UI.ViewLayers.Prompt);
	}
}
