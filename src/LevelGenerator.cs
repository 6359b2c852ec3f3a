using System.Linq;
using UnityEngine;

/// <summary>
/// Starts a new run and lays its modules out in order, one after the other.
/// </summary>
public class LevelGenerator : MonoBehaviour {
    public static event GenericEventHandler OnGenerationFinished;

    public GameObject[] modules = new GameObject[0];
    public float moduleLength = 20.0f;

    private static LevelGenerator instance;

    public static LevelGenerator Instance {
        get { return instance; }
    }

    private void Awake() {
        instance = this;
    }

    private void Start() {
        Manager<CitizenManager>.Instance.Reset();
        RespawnManager.Instance.Reset();
        ScoreManager.Score = 0;
        ScoreManager.CurrentCash = 0;
        ScoreManager.Citizen = 0;
        for (int i = 0; i < this.modules.Length; i++) {
            Instantiate(this.modules[i], this.transform).transform.localPosition = new Vector3(i * this.moduleLength, 0, 0);
        }
        ScoreManager.MaxCitizen = this.GetCitizenCount();
        if (OnGenerationFinished != null) {
            OnGenerationFinished();
        }
    }

    /// <summary>
    /// The citizens placed in the level.
    /// </summary>
    public int GetCitizenCount() {
        return this.GetComponentsInChildren<SpawnerCitizen>().Count(s => s.HasCitizen());
    }
}
