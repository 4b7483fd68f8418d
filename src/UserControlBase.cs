using System.Windows.Controls;

namespace Rendario.Applications.Perseus.Common.Views
{
	/// <summary>
	/// Defines a base UserControl.
	/// </summary>
	public class UserControlBase : UserControl
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public UserControlBase()
			: base()
		{
		}
	}
}
