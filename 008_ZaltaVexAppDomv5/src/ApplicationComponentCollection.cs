/*
 * Finds the first component in the list whose runtime type matches, either by exact Type or by
 * case-insensitive full type name, and returns null when none matches.
 */
namespace ZaltaVex.AppDom.v5
{
	using System;
	using Elrora.Shared;

	public class ApplicationComponentCollection : WithEventsList<ApplicationComponent>
	{
		public ApplicationComponent this[Type componentType]
		{
			get 
			{
				foreach (ApplicationComponent component in this)
				{
					// Exact type equality, so an instance of a subclass of componentType does not
					// match.
					if (componentType == component.GetType())
						return component;
				}
				return null;
			}
		}

		public ApplicationComponent GetByType(string type)
		{
			foreach (ApplicationComponent component in this)
			{
				if (String.Compare(component.GetType().FullName, type, true) == 0)
					return component;
			}
			return null;
		}
	}
}
