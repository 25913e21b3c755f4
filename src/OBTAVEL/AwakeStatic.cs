using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace OBTAVEL
{
	/// <summary>
	/// Marks a static method to be called once at program start; those with first = true are called before the others.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class AwakeStaticAttribute : Attribute
	{
		public readonly bool first;

		public AwakeStaticAttribute(bool first)
		{
			this.first = first;
		}
	}

	public static class AwakeStatic
	{
		static readonly HashSet<Type> done = new HashSet<Type>();

		/// <summary> Marks the class as initialized: its [AwakeStatic] methods are not called again. </summary>
		public static void Done(Type type)
		{
			done.Add(type);
		}

		[RuntimeInitializeOnLoadMethod]
		static void AwakeAll()
		{
			var methods = typeof(AwakeStatic).Assembly.GetTypes()
				.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Select(m => new { method = m, attribute = m.GetCustomAttribute<AwakeStaticAttribute>() })
				.Where(m => m.attribute != null)
				.OrderBy(m => m.attribute.first ? 0 : 1)
				.ToList();
			foreach (var m in methods)
			{
				if (!done.Contains(m.method.DeclaringType))
					m.method.Invoke(null, null);
			}
		}
	}
}
