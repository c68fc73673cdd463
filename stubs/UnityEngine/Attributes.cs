// Stand-in for the Unity engine: the attributes the scripts carry and small enums (text wrap modes, platforms).
using System;

namespace UnityEngine
{
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	/// <summary>AddComponent adds the required type first when the object lacks it.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		public readonly Type m_Type0;
		public RequireComponentAttribute(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class ExecuteInEditModeAttribute : Attribute
	{
	}

	public class DisallowMultipleComponentAttribute : Attribute
	{
	}

	public enum HorizontalWrapMode
	{
		Wrap
	}

	public enum VerticalWrapMode
	{
		Overflow
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		IPhonePlayer,
		Android
	}
}
