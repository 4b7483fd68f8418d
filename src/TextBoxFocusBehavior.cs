/*
 * Attached boolean property that, once set true on a TextBox or an editable ComboBox, selects all
 * the text whenever its text box gets focus and makes the first left click only focus it. The
 * change callback finds the inner TextBox and adds or removes the two handlers, which each find
 * the TextBox again from their sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Rendario.Applications.Perseus.Common.Views
{
	/// <summary>
	/// Provides attached dependency properties to ensure
	/// consistent TextBox behaviour.
	/// </summary>
	public static class TextBoxFocusBehavior
	{
		#region GetIsSelectAllEnabled

		public static bool GetIsSelectAllEnabled(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsSelectAllEnabled);
		}
		public static void SetIsSelectAllEnabled(DependencyObject obj, bool value)
		{
			obj.SetValue(IsSelectAllEnabled, value);
		}
		public static readonly DependencyProperty IsSelectAllEnabled =
			DependencyProperty.RegisterAttached("IsSelectAllEnabled", typeof(bool),
			typeof(TextBoxFocusBehavior),
			new UIPropertyMetadata(false, OnIsSelectAllEnabled));
		private static void OnIsSelectAllEnabled(object sender, DependencyPropertyChangedEventArgs e)
		{
			// An editable ComboBox whose template is not yet applied yields null here, so it is
			// looked up again once the ComboBox is loaded.
			TextBox textBox = GetTextbox(sender);
			ComboBox comboBox = sender as ComboBox;
			// A loaded ComboBox whose template has no PART_EditableTextBox part is left without
			// handlers.
			if (textBox == null && comboBox != null && !comboBox.IsLoaded)
			{
				RoutedEventHandler loaded = null;
				loaded = (s, args) =>
				{
					// The handler detaches itself first, so each deferral reruns the callback at
					// most once.
					comboBox.Loaded -= loaded;
					OnIsSelectAllEnabled(sender, e);
				};
				comboBox.Loaded += loaded;
			}
			if (textBox != null)
			{
				bool isEnabled = (bool)e.NewValue;
				if (isEnabled)
				{
					textBox.GotFocus += tb_GotFocus;
					textBox.PreviewMouseLeftButtonDown += tb_PreviewMouseLeftButtonDown;
				}
				else
				{
					textBox.GotFocus -= tb_GotFocus;
					textBox.PreviewMouseLeftButtonDown -= tb_PreviewMouseLeftButtonDown;
				}
			}
		}

		private static TextBox GetTextbox(object sender)
		{
			TextBox textBox;
			if (sender is TextBox)
			{
				textBox = (TextBox)sender;
			}
			else if (sender is ComboBox)
			{
				var cmb = (ComboBox)sender;
				textBox = (TextBox)cmb.FindChild("PART_EditableTextBox", typeof(TextBox));
			}
			else
			{
				// Any control other than a TextBox or ComboBox throws, so the property fits only
				// those two types.
				throw new ArgumentException("Unknown control type linked to textBox_GotFocus");

			}
			return textBox;
		}

		static void tb_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			TextBox textbox = GetTextbox(sender);
			if (!textbox.IsKeyboardFocusWithin)
			{
				textbox.Focus();
				// Handling the click keeps it from reaching the TextBox, whose caret placement
				// would otherwise undo the SelectAll run by GotFocus.
				e.Handled = true;
			}
		}

		static void tb_GotFocus(object sender, RoutedEventArgs e)
		{
			TextBox textbox = GetTextbox(sender);
			textbox.SelectAll();
		}
		#endregion GetIsSelectAllEnabled
	}
}
