/*
 * Holds one citizen's asset data (prefab, type, localized name and pictures) along with per-run
 * state that Unity does not serialize. Load restores the persisted unlock count and clears the
 * spawned and collected flags.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "New " + nameof(CitizenDefinition),
	                 menuName = "Scriptable Objects/" + nameof(CitizenDefinition),
	                 order = 1)]
public class CitizenDefinition : ScriptableObject {
	/// <summary>
	/// Not serialized, so the asset never stores it; the manager fills it from the active profile
	/// through Load.
	/// </summary>
	[NonSerialized] public int nbTimesUnlocked;
	[NonSerialized] public bool spawned;
	[NonSerialized] public bool collected;

	[SerializeField] public GameObject prefab;
	[SerializeField] public ECitizen CitizenType;
	[SerializeField] public I2.Loc.LocalizedString localisedName;
	[SerializeField] public TextureReference Picture;
	[SerializeField] public TextureReference PictureGold;
	[SerializeField] public TextureReference Silhouette;

	/// <summary>
	/// True once the citizen has been unlocked once: 0 is locked, 1 is unlocked.
	/// </summary>
	public bool unlocked {
		get { return nbTimesUnlocked > 0; }
	}

	public void Load(int nbTimesUnlocked) {
		this.nbTimesUnlocked = nbTimesUnlocked;
		spawned = false;
		collected = false;
	}
}
