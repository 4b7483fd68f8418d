/*
 * Attached behaviour for a TextBox or ComboBox: Enter commits the Text binding to its source, and
 * Escape reverts the control to the source value. Setting the attached property to true subscribes
 * a shared static PreviewKeyDown handler, and setting it to false unsubscribes it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Data;

namespace Rendario.Applications.Perseus.Common.Views
{
    public static class TextBoxBindingBehavior
    {
        // Using a DependencyProperty as the backing store for IsUpdateSourceOnEnterEnabled.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsUpdateSourceOnEnterEnabled =
            DependencyProperty.RegisterAttached("IsUpdateSourceOnEnterEnabled", typeof(bool), typeof(TextBoxBindingBehavior), new UIPropertyMetadata(false, OnIsUpdateSourceOnEnterEnabled));

        public static bool GetIsUpdateSourceOnEnterEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsUpdateSourceOnEnterEnabled);
        }

        public static void SetIsUpdateSourceOnEnterEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsUpdateSourceOnEnterEnabled, value);
        }

        /// <summary>
        /// Unsubscribing with a newly created delegate works because delegates to the same static
        /// method compare equal.
        /// </summary>
        private static void OnIsUpdateSourceOnEnterEnabled(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement target = (FrameworkElement)sender;
            if (target != null)
            {
                bool isEnabled = (bool)e.NewValue;
                if (isEnabled)
                {
                    target.PreviewKeyDown += new KeyEventHandler(textBox_PreviewKeyDown);
                }
                else
                {
                    target.PreviewKeyDown -= new KeyEventHandler(textBox_PreviewKeyDown);
                }
            }
        }

        private static void textBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key.Enter and Key.Return are the same enum value, so both tests match the same key.
            // The event is never marked handled, so the key still reaches the control.
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                BindingExpression be = GetBindingExpression(sender);
                if (be != null)
                {
                    be.UpdateSource();
                }
            }
            else if (e.Key == Key.Escape)
            {
                BindingExpression be = GetBindingExpression(sender);
                if (be != null)
                {
                    // Escape re-reads the source value into the control, discarding uncommitted
                    // text.
                    be.UpdateTarget();
                }
            }
        }

        /// <summary>
        /// Returns the binding on the control's Text property, or null when Text is unbound, in
        /// which case the key does nothing. Any sender other than a TextBox or ComboBox throws
        /// ArgumentException, so attach the behaviour only to those two types.
        /// </summary>
        private static BindingExpression GetBindingExpression(object sender)
        {
            BindingExpression be;
            if (sender is TextBox)
            {
                TextBox textbox = (TextBox)sender;
                be = textbox.GetBindingExpression(TextBox.TextProperty);
            }
            else if (sender is ComboBox)
            {
                ComboBox comboBox = (ComboBox)sender;
                be = comboBox.GetBindingExpression(ComboBox.TextProperty);
            }
            else
                throw new ArgumentException("Unknown control type linked to textBox_KeyDown");

            return be;
        }
    }
}
