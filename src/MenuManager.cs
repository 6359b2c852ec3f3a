/*
 * Shows the first UI view of a scene and stores which View type is the start screen. StartScreen
 * is kept as an assembly-qualified name string so it can be serialized, and GetMenuType offers the
 * Inspector null plus every View type in the loaded assemblies.
 */
using Inspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : Manager<MenuManager> {

	public const string mainScene = "01-Menu";

	public const string gameScene = "02-Game";

	[SerializeField]
	[HideInInspector]
	private string startScreen;
	[Restrict("GetMenuType")]
	[Expandable(false)]
	[Inspect(2)]
	public Type StartScreen {
		// Unset gives null, and Type.GetType also yields null if the stored name no longer
		// resolves.
		get {
			if(string.IsNullOrEmpty(startScreen))
				return null;
			else
				return Type.GetType(startScreen);
		}
		set {
			if(value == null)
				startScreen = string.Empty;
			else
				startScreen = value.AssemblyQualifiedName;
		}
	}
	private System.Collections.IList GetMenuType()
	{
		// The leading null lets the Inspector choose no start screen.
		List<Type> types = new List<Type>() { null };
		foreach(var assembly in AppDomain.CurrentDomain.GetAssemblies())
			types.AddRange(assembly.GetTypes().Where(x => typeof(View).IsAssignableFrom(x)));
		return types;
	}


	void Start() {
		// Picks the first view by substring of the scene name: "01" shows the start screen and
		// "02" shows the HUD. Any other scene shows nothing.
		if(SceneManager.GetActiveScene().name.Contains("01"))
			UIManager.ShowView(StartScreen, ViewLayers.Main);
		else if(SceneManager.GetActiveScene().name.Contains("02")) {
			UIManager.ShowView<HUD>(ViewLayers.Main);
		}
		}

	public void CheckStoragePermission() {

		}

	void StoragePermissionCallback(string response) {
		// Boolean.Parse accepts only "true" or "false", ignoring case and surrounding whitespace,
		// and throws on anything else.
		var permission = Boolean.Parse(response);

		// True shows the permission prompt; false goes straight to the start screen.
		if(permission) {
			UIManager.ShowView(typeof(PermissionRequestPrompt), ViewLayers.Main);
			}
		else
			UIManager.ShowView(StartScreen, ViewLayers.Main);
		}
	}
