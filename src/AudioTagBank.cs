using System;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable, CreateAssetMenu()]
public class AudioTagBank : ScriptableComponent {

	[SerializeField]
	private List<AudioTag> audioTags = new List<AudioTag>();

	[NonSerialized]
	private AudioTag lastSelection;

	/// <summary>
	/// Picks a random tag, skipping the previous pick when asked, so the same sound does not play
	/// twice in a row; with no other tag left, any tag may be picked.
	/// </summary>
	public AudioTag GetRandomSelection(bool avoidLastSelection = true) {
		List<AudioTag> matchingTags = avoidLastSelection
			? this.audioTags.Where(x => x != this.lastSelection).ToList()
			: this.audioTags;
		if (matchingTags.Count == 0)
			matchingTags = this.audioTags;

		// Range with int bounds leaves out the upper bound, so the index stays within the list.
		AudioTag selectedTag = matchingTags[UnityEngine.Random.Range(0, matchingTags.Count)];
		lastSelection = selectedTag;
        	return selectedTag;
	}
}
