// The CharacterSelect scene, as its file would hold it: the controller, the UI camera, the two characters, the name input and the confirm dialog.
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
	public static class CharacterSelectScene
	{
		/// <summary>
		/// Builds the scene under its root, which holds CharacterSelectController and is named after
		/// it (CharacterSelect finds it by that name); the root wakes after, with every field set.
		/// </summary>
		public static void Build(GameObject root)
		{
			root.name = "CharacterSelectController";
			GameObject camera = Child(root, "uiCamera");
			camera.layer = LayerMask.NameToLayer("2D UI");
			camera.AddComponent<Camera>();
			camera.AddComponent<UICamera>();

			GameObject ui = Child(root, "CharacterSelect");
			var select = ui.AddComponent<CharacterSelect>();
			Prefabs.Set(select, "errorLabel", Child(ui, "errorLabel").AddComponent<UILabel>());
			GameObject input = Child(ui, "usernameInput");
			Child(input, "Label").AddComponent<UILabel>().text = "名前を入力";
			Prefabs.Set(select, "usernameInput", input.AddComponent<UIInput>());

			var options = new List<CharacterSelectButton>();
			foreach (var gender in new[] { "Male", "Female" })
			{
				GameObject option = Child(ui, gender);
				var button = option.AddComponent<UIImageButton>();
				button.normalSprite = gender + "_off";
				button.pressedSprite = gender + "_on";
				var choice = option.AddComponent<CharacterSelectButton>();
				choice.masterCharacterCode = options.Count + 1;
				Prefabs.Set(choice, "characterSelect", select);
				options.Add(choice);
			}
			Prefabs.Set(select, "characterSelectOptions", options);

			GameObject dialogObject = Child(ui, "confirmDialog");
			dialogObject.SetActive(false);
			var dialog = dialogObject.AddComponent<CharacterSelectConfirmDialog>();
			Prefabs.Set(dialog, "characterSelect", select);
			Prefabs.Set(dialog, "characterSprite", Child(dialogObject, "characterSprite").AddComponent<UISprite>());
			Prefabs.Set(dialog, "messageLabel", Child(dialogObject, "messageLabel").AddComponent<UILabel>());
			Prefabs.Set(dialog, "maleAtlas", Child(dialogObject, "maleAtlas").AddComponent<UIAtlas>());
			Prefabs.Set(dialog, "femaleAtlas", Child(dialogObject, "femaleAtlas").AddComponent<UIAtlas>());
			Prefabs.Set(select, "confirmDialog", dialog);
		}

		static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.parent = parent.transform;
			return child;
		}
	}
}
