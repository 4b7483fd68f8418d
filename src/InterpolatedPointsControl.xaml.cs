using System.Windows.Controls;

namespace Rendario.Applications.Perseus.Common.Views
{
	/// <summary>
	/// Interaction logic for InterpolatedPointsControl.xaml
	/// </summary>
	public partial class InterpolatedPointsControl : UserControl
	{
		public InterpolatedPointsControl()
		{
			// Builds the reset and working-distance buttons declared in the markup.
			this.InitializeComponent();
		}
	}
}
