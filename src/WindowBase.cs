using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rendario.Applications.Perseus.Common.Views
{
	/// <summary>
	/// Defines a base window.
	/// </summary>
	public class WindowBase : Window
	{
		#region DependancyProperties

		/// <summary>
		/// <see cref="CloseButtonVisibility"/>
		/// </summary>
		public static DependencyProperty CloseButtonVisibilityProperty = DependencyProperty.Register("CloseButtonVisibility", typeof(Visibility), typeof(WindowBase));

		/// <summary>
		/// <see cref="MinimizeButtonVisibility"/>
		/// </summary>
		public static DependencyProperty MinimizeButtonVisibilityProperty = DependencyProperty.Register("MinimizeButtonVisibility", typeof(Visibility), typeof(WindowBase));

		/// <summary>
		/// <see cref="RestoreButtonVisibility"/>
		/// </summary>
		public static DependencyProperty RestoreButtonVisibilityProperty = DependencyProperty.Register("RestoreButtonVisibility", typeof(Visibility), typeof(WindowBase));

		/// <summary>
		/// <see cref="AllowDrag"/>
		/// </summary>
		public static DependencyProperty AllowDragProperty = DependencyProperty.Register("AllowDrag", typeof(bool), typeof(WindowBase), new PropertyMetadata(true));

		#endregion DependancyProperties

		#region Fields

		private Button minimizeButton, restoreButton, closeButton;

		private Image restoreButton_Restore, restoreButton_Maximize;

		/// <summary>
		/// Set once closing starts so that a second click on the close button does not call Close
		/// again; cleared once the closing has run, so a window whose closing was cancelled closes
		/// on the next click.
		/// </summary>
		private bool closing;

		#endregion Fields

		#region Private Events

		/// <summary>
		/// Takes WindowBase's own default style, whose template (Themes/Generic.xaml) holds the
		/// parts looked up in the Loaded handler.
		/// </summary>
		static WindowBase()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WindowBase), new FrameworkPropertyMetadata(typeof(WindowBase)));
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public WindowBase()
			: base()
		{
			// The template parts exist only after loading, so they are looked up in the Loaded
			// handler.
			this.Loaded += WindowBase_Loaded;
			this.MouseDown += Window_MouseDown;
			this.Closing += WindowBase_Closing;
		}

		private void WindowBase_Closing(object sender, CancelEventArgs e)
		{
			this.closing = true;
			// Later Closing handlers may still cancel, so the flag is cleared on the dispatcher's
			// next turn; a window that stays open then closes on the next click.
			this.Dispatcher.BeginInvoke(new Action(() => this.closing = false));
		}

		/// <summary>
		/// Happens when the window has been loaded.
		/// </summary>
		private void WindowBase_Loaded(object sender, RoutedEventArgs e)
		{
			// The designer skips this because the template may lack the parts there; at run time
			// each cast throws if a required part is missing.
			if (!DesignerProperties.GetIsInDesignMode(this))
			{
				this.minimizeButton = (Button)Template.FindName("PART_Minimize", this);
				this.minimizeButton.Click += MinimizeButtonClick;
				// Property changes made before loading have no button to update, so the current
				// values are copied here.
				this.minimizeButton.Visibility = this.MinimizeButtonVisibility;

				this.restoreButton = (Button)Template.FindName("PART_Restore", this);
				this.restoreButton.Click += RestoreButtonClick;
				this.restoreButton.Visibility = this.RestoreButtonVisibility;

				this.restoreButton_Restore = (Image)Template.FindName("IMG_Restore", this);
				this.restoreButton_Restore.Visibility = Visibility.Collapsed;

				this.restoreButton_Maximize = (Image)Template.FindName("IMG_Maximize", this);
				this.restoreButton_Maximize.Visibility = Visibility.Visible;

				this.closeButton = (Button)Template.FindName("PART_Close", this);
				this.closeButton.Click += CloseButtonClick;
				this.closeButton.Visibility = this.CloseButtonVisibility;

				// The title label is optional; when present, a double click toggles maximize and
				// restore.
				Label titleLabel = Template.FindName("PART_Title", this) as Label;

				if (titleLabel != null)
				{
					titleLabel.MouseDoubleClick += RestoreButtonClick;
				}

				// The window may already be maximized when it loads, so the icons are synced to
				// the real state.
				this.UpdateRestoreButtonState();
			}
		}

		/// <summary>
		/// Allows the derived type to monitor property changes.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			base.OnPropertyChanged(e);

			// Keeps the buttons in step with later changes; before loading the fields are null and
			// the change is applied in the Loaded handler.
			if (e.Property.Equals(CloseButtonVisibilityProperty))
			{
				if (this.closeButton != null)
				{
					this.closeButton.Visibility = this.CloseButtonVisibility;
				}
			}

			if (e.Property.Equals(RestoreButtonVisibilityProperty))
			{
				if (this.restoreButton != null)
				{
					this.restoreButton.Visibility = this.RestoreButtonVisibility;
				}
			}

			if (e.Property.Equals(MinimizeButtonVisibilityProperty))
			{
				if (this.minimizeButton != null)
				{
					this.minimizeButton.Visibility = this.MinimizeButtonVisibility;
				}
			}

			// Every change of state, by the restore button, snapping or keyboard, updates the icons.
			if (e.Property.Equals(WindowStateProperty))
			{
				if (this.restoreButton_Restore != null)
				{
					this.UpdateRestoreButtonState();
				}
			}
		}

		#endregion Private Events

		#region Methods

		/// <summary>
		/// Updates the restore button on the title bar.
		/// </summary>
		private void UpdateRestoreButtonState()
		{
			// Shows the restore icon while maximized and the maximize icon otherwise.
			if (this.WindowState == WindowState.Maximized)
			{
				this.restoreButton_Restore.Visibility = Visibility.Visible;
				this.restoreButton_Maximize.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.restoreButton_Restore.Visibility = Visibility.Collapsed;
				this.restoreButton_Maximize.Visibility = Visibility.Visible;
			}
		}

		/// <summary>
		/// Called when the minimize button has been clicked.
		/// </summary>
		private void MinimizeButtonClick(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			this.WindowState = System.Windows.WindowState.Minimized;
		}

		/// <summary>
		/// Called when the restore/maximze button has been clicked.
		/// </summary>
		private void RestoreButtonClick(object sender, RoutedEventArgs e)
		{
			e.Handled = true;

			// Any state other than Normal, including Minimized, switches back to Normal.
			if (this.WindowState.Equals(WindowState.Normal))
			{
				this.WindowState = WindowState.Maximized;
			}
			else
			{
				this.WindowState = WindowState.Normal;
			}
		}

		/// <summary>
		/// Called when the close button has been clicked.
		/// </summary>
		private void CloseButtonClick(object sender, RoutedEventArgs e)
		{
			if (!this.closing)
			{
				e.Handled = true;

				this.Close();
			}
		}

		/// <summary>
		/// Called when the mouse is down on the window.
		/// </summary>
		private void Window_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (this.AllowDrag && (e.LeftButton == MouseButtonState.Pressed))
			{
				// Only a press inside the header area starts a drag; a window without a
				// PART_Header grid fails at this cast.
				Grid headerGrid = (Grid)Template.FindName("PART_Header", this);
				Point mousePosition = e.GetPosition(headerGrid);

				if ((mousePosition.X >= 0) && (mousePosition.X < headerGrid.ActualWidth)
					&& (mousePosition.Y >= 0) && (mousePosition.Y < headerGrid.ActualHeight))
				{
					// DragMove requires the left button to be down, which the check above ensures.
					this.DragMove();
				}
			}
		}

		#endregion Methods

		#region Properties

		/// <summary>
		/// Gets/sets whether the close button is visisble.
		/// <para>
		/// Note: Visibility.Visible is the default.
		/// </para>
		/// </summary>
		public Visibility CloseButtonVisibility
		{
			get
			{
				return (Visibility)GetValue(CloseButtonVisibilityProperty);
			}
			set
			{
				SetValue(CloseButtonVisibilityProperty, value);
			}
		}

		/// <summary>
		/// Gets/sets whether the minimize button is visible.
		/// <para>
		/// Note: Visibility.Visible is the default.
		/// </para>
		/// </summary>
		public Visibility MinimizeButtonVisibility
		{
			get
			{
				return (Visibility)GetValue(MinimizeButtonVisibilityProperty);
			}
			set
			{
				SetValue(MinimizeButtonVisibilityProperty, value);
			}
		}

		/// <summary>
		/// Gets/sets whether the restore button is visible.
		/// <para>
		/// Note: Visibility.Visible is the default.
		/// </para>
		/// </summary>
		public Visibility RestoreButtonVisibility
		{
			get
			{
				return (Visibility)GetValue(RestoreButtonVisibilityProperty);
			}
			set
			{
				SetValue(RestoreButtonVisibilityProperty, value);
			}
		}

		/// <summary>
		/// Gets/sets whether the window can be dragged.
		/// 
		/// <para>
		/// Note: Default is true.
		/// </para>
		/// </summary>
		public bool AllowDrag
		{
			get
			{
				return (bool)GetValue(AllowDragProperty);
			}
			set
			{
				SetValue(AllowDragProperty, value);
			}
		}

		#endregion Properties
	}
}
