/*
 * Loads all citizen definitions from Resources once, stores each one's unlock count in the active
 * profile, and hands out citizens to spawn during play. When a profile loads, LoadCitizens
 * restores counts by matching saved keys to each citizen type's name, or writes zeroed data when
 * nothing is saved, then raises OnCitizensLoaded. During a run, GetAndSpawnRandomCitizen marks
 * picks as spawned and CollectCitizen marks them collected. UnlockCollectedCitizens then adds one
 * unlock per collected citizen and saves, and Reset clears the per-run flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CitizenManager : Manager<CitizenManager> {
	/* *
	 * Variables
	 * */
	public event GenericEventHandler OnCitizensLoaded;

	[SerializeField] string SAVED_CITIZENS_KEY = "SAVED_CITIZENS";
	[SerializeField] string CITIZENS_PATH = "Citizens/Definitions/";

	CitizenDefinition[] allCitizens;

	public CitizenDefinition[] AllCitizens {
		get {
			// Loaded lazily on first access and cached, so every later call returns the same
			// array.
			if ( allCitizens == null )
				allCitizens = Resources.LoadAll<CitizenDefinition>(CITIZENS_PATH);
			return allCitizens;
		}
	}

	static object Lock = new object();

	// Methods
	void Awake() {
		Preference.OnProfileLoaded += LoadCitizens;
	}

	public ECitizen GetAndSpawnRandomCitizen() {
		lock ( Lock ) {
			// Prefers citizens that were never unlocked and are not yet spawned, and falls back to
			// any unspawned citizen only when no such candidate is left.
			var citizens = AllCitizens.Where(x => !x.unlocked && !x.spawned).ToArray();
			if ( citizens.Length == 0 )
				citizens = AllCitizens.Where(x => !x.spawned).ToArray();
			if ( citizens.Length == 0 )
				return ECitizen.NONE;
			// The int overload excludes the upper bound, so with 3 candidates the index is 0, 1 or
			// 2.
			var definition = citizens[UnityEngine.Random.Range(0, citizens.Length)];
			if ( definition == null )
				return ECitizen.NONE;
			definition.spawned = true;
			return definition.CitizenType;
		}
	}

	public bool AreAllCitizenCollected() {
		return GetCollectedCitizenCount() == GetCitizenCount();
	}

	public int GetCollectedCitizenCount() {
		int result = 0;
		for ( int i = 0; i < AllCitizens.Length; i++ ) {
			if ( AllCitizens[i].collected )
				result++;
		}
		return result;
	}

	public int GetCitizenCount() {
		return AllCitizens.Length;
	}

	public void CollectCitizen(ECitizen citizenType) {
		AllCitizens.Where(x => x.CitizenType == citizenType).FirstOrDefault().collected = true;
	}

	public CitizenDefinition GetCitizen(ECitizen citizenType) {
		return AllCitizens.Where(x => x.CitizenType == citizenType).FirstOrDefault();
	}

	public void LoadCitizens() {
		CitizenDefinition[] allCitizens = AllCitizens; // So we don't recompute the array
		if ( Preference.ActiveProfile.HasKey(SAVED_CITIZENS_KEY) ) {
			Dictionary<string, CitizenDefinition> citizenDictionary = new Dictionary<string, CitizenDefinition>();
			for ( int i = 0; i < allCitizens.Length; i++ ) {
				// Keys are the enum names, the same form that SaveCitizens writes.
				citizenDictionary.Add(allCitizens[i].CitizenType.ToString(), allCitizens[i]);
			}
			Dictionary<string, CitizenSaveData> dictionary = Preference.ActiveProfile.GetValue<Dictionary<string, CitizenSaveData>>(SAVED_CITIZENS_KEY);
			if ( dictionary == null ) {
				return;
			}
			foreach ( KeyValuePair<string, CitizenSaveData> item in dictionary ) {
				// Saved entries with no matching citizen are skipped, and citizens missing from
				// the save keep their current values.
				if ( citizenDictionary.TryGetValue(item.Key, out CitizenDefinition definition) ) {
					definition.Load(item.Value.nbTimesUnlocked);
				}
			}
		} else {
			for ( int i = 0; i < allCitizens.Length; i++ ) {
				var def = allCitizens[i];
				def.Load(0);
			}
			// Writes the zeroed counts so the profile holds the key from now on.
			SaveCitizens();
		}

		if ( OnCitizensLoaded != null )
			OnCitizensLoaded();
	}

	public void SaveCitizens() {
		if ( Preference.ActiveProfile != null ) {
			CitizenDefinition[] allCitizens = AllCitizens; // So we don't recompute the array
			Dictionary<string, CitizenSaveData> data = new Dictionary<string, CitizenSaveData>();
			for ( int i = 0; i < allCitizens.Length; i++ ) {
				CitizenDefinition definition = allCitizens[i];
				CitizenSaveData datum = new CitizenSaveData(
					nbTimesUnlocked: definition.nbTimesUnlocked);

				data.Add(allCitizens[i].CitizenType.ToString(), datum);
			}
			Preference.ActiveProfile.SetValue(SAVED_CITIZENS_KEY, data);
		}
	}

	public void Reset() {
		for ( int i = 0; i < AllCitizens.Length; i++ ) {
			AllCitizens[i].spawned = false;
			AllCitizens[i].collected = false;
		}
	}

	public void UnlockCollectedCitizens() {
		for ( int i = 0; i < allCitizens.Length; i++ ) {
			if ( allCitizens[i].collected ) {
				// Each collected citizen gains one unlock per call, so unlocked becomes true after
				// the first.
				allCitizens[i].nbTimesUnlocked++;
			}
		}

		SaveCitizens();
	}



	/* *
	 * Classes
	 * */

	[Serializable]
	class CitizenSaveData {
		public int nbTimesUnlocked;

		public CitizenSaveData() {

		}

		public CitizenSaveData(int nbTimesUnlocked) {
			this.nbTimesUnlocked = nbTimesUnlocked;
		}
	}

}
