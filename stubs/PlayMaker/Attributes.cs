// Stand-in for PlayMaker's action attributes: markers read only by its editor.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Only three categories here, unlike PlayMaker, whose ActionCategory enum has many more.
	/// </summary>
	public enum ActionCategory { Application, Color, GUI }

	public enum UIHint { Variable }

	public sealed class ActionCategoryAttribute : Attribute
	{
		public readonly ActionCategory category;
		public ActionCategoryAttribute(ActionCategory category) { this.category = category; }
	}

	public sealed class TooltipAttribute : Attribute
	{
		public readonly string text;
		public TooltipAttribute(string text) { this.text = text; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public readonly UIHint hint;
		public UIHintAttribute(UIHint hint) { this.hint = hint; }
	}
}
