/*
 * ToolBar that queues a fresh measure pass after each template application and, once loaded,
 * collapses the template's OverflowGrid element if it has one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Rendario.Applications.Perseus.Common.Views
{
	public class WorkaroundToolBar:ToolBar
	{
		private delegate void InvalidateMeasureJob();

		public WorkaroundToolBar()
		{
			this.Loaded += new RoutedEventHandler(WorkaroundToolBar_Loaded);
		}

		#region Overrides

		public override void OnApplyTemplate()
		{
			// Background priority runs the re-measure after pending layout and input work, once
			// the new template's parts exist.
			this.Dispatcher.BeginInvoke(
				new InvalidateMeasureJob(InvalidateMeasure),
				DispatcherPriority.Background, null);
			base.OnApplyTemplate();
		}

		#endregion Overrides

		private void WorkaroundToolBar_Loaded(object sender, RoutedEventArgs e)
		{
			var frameworkElement = this.Template.FindName("OverflowGrid", this) as FrameworkElement;
			if (frameworkElement != null)
				frameworkElement.Visibility = Visibility.Collapsed;
		}
	}
}
