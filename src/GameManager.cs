/// <summary>
/// The game's own time scale, applied over TimeManager's, which it eases each frame.
/// </summary>
public class GameManager : Manager<GameManager> {
    private float gameTimeScale = 1.0f;

    public bool leavingGame;

    public float GameTimeScale {
        get { return this.gameTimeScale; }
        set {
            this.gameTimeScale = value;
            TimeManager.Apply();
        }
    }

    private void Update() {
        TimeManager.Ease(UnityEngine.Time.unscaledDeltaTime);
    }
}
