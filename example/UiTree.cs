// The live UI as text, in place of a screen: active objects with their label texts, sprite names and textures' names.
using System.Linq;
using System.Text;
using UnityEngine;

namespace Example
{
	public static class UiTree
	{
		public static string Dump()
		{
			var text = new StringBuilder();
			// Only objects with no parent start a walk, and Add descends from each one, so every
			// reachable active object is written once under its root.
			foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
			{
				Add(text, root, 0);
			}
			return text.ToString();
		}

		static void Add(StringBuilder text, Transform node, int depth)
		{
			// Indent is two spaces per level, so a root's grandchild starts at column 4.
			text.Append(' ', depth * 2).Append(node.name);
			foreach (UILabel label in node.GetComponents<UILabel>())
			{
				text.Append(" \"").Append(label.text).Append('"');
			}
			foreach (UISprite sprite in node.GetComponents<UISprite>())
			{
				text.Append(" [").Append(sprite.spriteName).Append(']');
			}
			foreach (UITexture texture in node.GetComponents<UITexture>())
			{
				// A texture with no main texture still writes its brackets, as "<>".
				text.Append(" <").Append(texture.mainTexture == null ? "" : texture.mainTexture.name).Append('>');
			}
			text.AppendLine();
			foreach (Transform child in node)
			{
				// A child switched off itself is skipped along with its whole subtree.
				if (child.gameObject.activeSelf)
				{
					Add(text, child, depth + 1);
				}
			}
		}
	}
}
