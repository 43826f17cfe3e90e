// Stand-in for the Xceed WPF toolkit (not served by the package registry): only the members the
// app calls, each working for real.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public enum SpinDirection
    {
        Increase,
        Decrease
    }

    public class SpinEventArgs : RoutedEventArgs
    {
        public SpinEventArgs(SpinDirection direction)
        {
            Direction = direction;
        }

        public SpinDirection Direction { get; }
    }

    /// <summary>
    /// A text box that takes whole numbers, with up and down buttons that step the value by
    /// Increment. The value is held to Minimum..Maximum.
    /// </summary>
    public class IntegerUpDown : ContentControl
    {
        private readonly TextBox textBox = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private int? value;

        public IntegerUpDown()
        {
            RepeatButton up = new RepeatButton { Content = "▲", FontSize = 6 };
            RepeatButton down = new RepeatButton { Content = "▼", FontSize = 6 };
            up.Click += (sender, e) => Spin(SpinDirection.Increase);
            down.Click += (sender, e) => Spin(SpinDirection.Decrease);
            textBox.TextChanged += textBox_TextChanged;

            UniformGrid buttons = new UniformGrid { Columns = 1 };
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);
            DockPanel panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(textBox);
            Content = panel;
        }

        public event EventHandler<SpinEventArgs> Spinned;
        public event RoutedPropertyChangedEventHandler<object> ValueChanged;

        public int? Minimum { get; set; } = int.MinValue;
        public int? Maximum { get; set; } = int.MaxValue;
        public int? Increment { get; set; } = 1;
        public int MaxLength => textBox.MaxLength;

        public int? Value
        {
            get { return value; }
            set
            {
                int? newValue = value;
                if (newValue > Maximum) newValue = Maximum;
                if (newValue < Minimum) newValue = Minimum;
                int? oldValue = this.value;
                this.value = newValue;
                // Typed text is left as it is while it shows the value, so any other value is shown.
                int shown;
                if (int.TryParse(textBox.Text, out shown) ? shown != newValue : newValue.HasValue || textBox.Text.Length > 0)
                    textBox.Text = newValue.HasValue ? newValue.ToString() : string.Empty;
                if (oldValue != newValue)
                    ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<object>(oldValue, newValue));
            }
        }

        public string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        private void Spin(SpinDirection direction)
        {
            if (!IsEnabled)
                return;
            Spinned?.Invoke(this, new SpinEventArgs(direction));
            int step = Increment ?? 1;
            Value = (Value ?? 0) + (direction == SpinDirection.Increase ? step : -step);
        }

        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int typed;
            if (string.IsNullOrEmpty(textBox.Text))
                Value = null;
            else if (int.TryParse(textBox.Text, out typed))
                Value = typed;
        }
    }

    /// <summary>
    /// A text box; the watermark itself is not drawn.
    /// </summary>
    public class WatermarkTextBox : TextBox
    {
    }

    /// <summary>
    /// Picks one of the named colours from a drop-down list.
    /// </summary>
    public class ColorPicker : ContentControl
    {
        private Color? selectedColor;

        public ColorPicker()
        {
            ComboBox colors = new ComboBox();
            foreach (PropertyInfo color in typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static))
                colors.Items.Add(new ComboBoxItem { Content = color.Name, Tag = color.GetValue(null) });
            colors.SelectionChanged += (sender, e) =>
            {
                // The list's own selection is not the picker's concern outside it.
                e.Handled = true;
                SelectedColor = (Color?)(colors.SelectedItem as ComboBoxItem)?.Tag;
            };
            Content = colors;
        }

        public event RoutedPropertyChangedEventHandler<Color?> SelectedColorChanged;

        public Color? SelectedColor
        {
            get { return selectedColor; }
            set
            {
                Color? oldColor = selectedColor;
                selectedColor = value;
                if (oldColor != value)
                    SelectedColorChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<Color?>(oldColor, value));
            }
        }
    }
}
