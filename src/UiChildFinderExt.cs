using System;
using System.Windows;
using System.Windows.Media;

namespace Rendario.Applications.Perseus.Common.Views
{
	/// <summary>
	/// Provides a reliable way to find named child controls within a parent control.
	/// </summary>
	public static class UiChildFinderExt
	{
		/// <summary>
		/// Finds the child.
		/// </summary>
		/// <param name="reference">The reference.</param>
		/// <param name="childName">Name of the child.</param>
		/// <param name="childType">Type of the child.</param>
		/// <returns></returns>
		public static DependencyObject FindChild(this DependencyObject reference, string childName, Type childType)
		{
			// Confirm parent is valid.
			DependencyObject foundChild = null;
			if (reference != null)
			{
				var childrenCount = VisualTreeHelper.GetChildrenCount(reference);
				for (int i = 0; i < childrenCount; i++)
				{
					DependencyObject child = VisualTreeHelper.GetChild(reference, i);
					// If the child is not of the request child type child
					if (child.GetType() != childType)
					{
						// recursively drill down the tree
						foundChild = FindChild(child, childName, childType);
						if (foundChild != null)
						{
							break;
						}
					}
					else
					{
						// A null or empty name matches the first child of the requested type.
						if (!string.IsNullOrEmpty(childName))
						{
							var frameworkElement = child as FrameworkElement;
							if (frameworkElement != null && frameworkElement.Name == childName)
							{
								foundChild = child;
								break;
							}
						}
						else
						{
							// child element found.
							foundChild = child;
							break;
						}
					}
				}
			}
			return foundChild;
		}
	}
}
