using System;
using System.Collections.Concurrent;

namespace Torrimex.Navsuite.SingletonManagement
{
	/// <summary>
	/// The life of a singleton: being made, ready, or disposed.
	/// </summary>
	public enum InstantiationState
	{
		Pending,
		Complete,
		Disabled,
	}

	/// <summary>
	/// Keeps the instantiation state of each singleton type.
	/// </summary>
	public static class SingletonRegistry
	{
		public static void SetInstantiationState(Type t, InstantiationState state)
		{
			_States[t] = state;
		}
		/// <summary>
		/// Pending for a type never set.
		/// </summary>
		public static InstantiationState GetInstantiationState(Type t)
		{
			InstantiationState state;
			_States.TryGetValue(t, out state);
			return state;
		}

		private static readonly ConcurrentDictionary<Type, InstantiationState> _States = new ConcurrentDictionary<Type, InstantiationState>();
	}
}
