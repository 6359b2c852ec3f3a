/*
 * Holds inspector-assigned localized strings, a title, a description and a button label, for each
 * of three prompts: unavailable content, quitting the game and internet required. PublicityManager
 * passes the internet-required set to GenericPrompt.Pop.
 */
using App.Views;
using I2.Loc;
using TMPro;
using UnityEngine;

public class TextManager : Manager<TextManager> {
    [SerializeField]
	public LocalizedString unavailableContentTitle;
    
	[SerializeField]
	public LocalizedString unavailableContentDescription;

	[SerializeField]
	public LocalizedString unavailableContentButton;

	[SerializeField]
	public LocalizedString quitGameTitle;
	
	[SerializeField]
	public LocalizedString quitGameDescription;

	[SerializeField]
	public LocalizedString quitGameButton;

	[SerializeField]
	public LocalizedString internetRequireTitle;

	[SerializeField]
	public LocalizedString internetRequireDescription;
	
	[SerializeField]
	public LocalizedString internetRequireButton;
}
