/*
 * Instance is the last character awakened. Die stops the body, marks it dead, switches off every
 * item and opens the checkpoint prompt when a respawn is possible, else the fail result. Respawn
 * moves it to the current respawn point and hands it back to physics. EnterJanice stops it the
 * same way, and Jump clears the current gravity zone before setting the velocity.
 */
using UI;
using UnityEngine;

/// <summary>
/// The player's character: its death and respawn, the level's end, and its jump.
/// </summary>
[RequireComponent(typeof(Rigidbody2D), typeof(SpriteSheetAnimator))]
public class MainCharacter : MonoBehaviour {
    private const string TUTORIAL_SAVE = "TUTORIAL_COMPLETE";

    private static MainCharacter instance;

    public AudioSource rewindAudio;
    public float jumpSpeed = 8.0f;
    public bool Bouncing;

    public event GenericEventHandler OnDeathStateChanged;

    private bool dead;
    private bool endingLevel;
    internal GravityZone currentGravity;

    public static MainCharacter Instance {
        get { return instance; }
    }

    public bool Dead {
        get { return this.dead; }
    }

    public bool IsTutorialComplete {
        // Reads and writes the active profile, so it throws while Preference.ActiveProfile is
        // null.
        get { return Preference.ActiveProfile.GetValue<bool>(TUTORIAL_SAVE); }
        set { Preference.ActiveProfile.SetValue(TUTORIAL_SAVE, value); }
    }

    private void Awake() {
        instance = this;
    }

    public bool EndingLevel() {
        return this.endingLevel;
    }

    /// <summary>
    /// The level's end begins: from now on input is blocked.
    /// </summary>
    public void EnterJanice() {
        this.endingLevel = true;
        this.Stop();
        if (CharacterInput.Instance != null) {
            CharacterInput.Instance.SetBlockAllInput(true);
        }
    }

    public void Jump() {
        this.DeactivateCurrentGravity();
        // Example: with up (0, 1) and jumpSpeed 8 the velocity becomes (0, 8); the z part is
        // dropped in the conversion to Vector2.
        this.GetComponent<Rigidbody2D>().velocity = this.transform.up * this.jumpSpeed;
        this.GetComponent<SpriteSheetAnimator>().ChangeTexture("Jump");
    }

    public void Die(bool byHazard) {
        // Repeated calls while dead do nothing, so only one prompt opens and the event fires once.
        if (this.dead) {
            return;
        }
        this.Stop();
        this.SetDead(true);
        Manager<InventoryManager>.Instance.DeactivateAllItems();
        if (RespawnManager.Instance != null && RespawnManager.Instance.CanRespawn()) {
            UIManager.ShowView<CheckpointPrompt>(ViewLayers.Prompt);
        } else {
            UIManager.ShowView<ResultPromptFail>(ViewLayers.Prompt);
        }
    }

    public void DieOnFlashingIsland(Island island) {
        // The flag is cleared without notifying the spawner, then death follows with byHazard
        // false.
        island.SetOnThisIsland(false, false);
        this.Die(false);
    }

    /// <summary>
    /// Alive again at the current respawn point.
    /// </summary>
    public void Respawn(bool watchedVideo, bool paid) {
        this.transform.position = RespawnManager.Instance.CurrentRespawnPoint().position;
        this.GetComponent<Rigidbody2D>().isKinematic = false;
        // Velocity stays zero from Stop, so the character starts at rest from the respawn point.
        this.SetDead(false);
    }

    public void OnSaveCitizen() {
        this.GetComponent<SpriteSheetAnimator>().ChangeTexture("Rescue");
    }

    /// <summary>
    /// The gravity zone the character is in stops pulling it.
    /// </summary>
    public void DeactivateCurrentGravity() {
        this.currentGravity = null;
    }

    private void Stop() {
        Rigidbody2D body = this.GetComponent<Rigidbody2D>();
        body.velocity = Vector2.zero;
        // Kinematic, so gravity and collisions no longer move it while dead or during the level's
        // end.
        body.isKinematic = true;
    }

    private void SetDead(bool dead) {
        this.dead = dead;
        // Fires on both death and respawn; listeners read Dead for the new state.
        if (this.OnDeathStateChanged != null) {
            this.OnDeathStateChanged();
        }
    }
}
