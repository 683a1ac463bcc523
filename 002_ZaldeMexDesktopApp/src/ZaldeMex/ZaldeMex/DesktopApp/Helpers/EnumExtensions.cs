/*
 * Returns the text of a DescriptionAttribute on an enum member, or null when the value has no
 * member name or the member has no such attribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace ZaldeMex.DesktopApp.Helpers
{
	public static class EnumExtensions
	{
		public static string? GetDescription(this Enum value)
		{
			var ty = value.GetType();
			var name = Enum.GetName(ty, value);
			if (name == null) return null;
			var memInfo = ty.GetField(name);
			if (memInfo != null && Attribute.GetCustomAttribute(memInfo, typeof(DescriptionAttribute)) is
				DescriptionAttribute descriptionAttribute)
				return descriptionAttribute.Description;
			return null;
		}
	}
}
