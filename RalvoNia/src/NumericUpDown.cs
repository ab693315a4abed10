using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace RalvoNia
{
    /// <summary>
    /// A number box (0 and up) with up and down buttons; ValueChanged is raised when Value
    /// changes.
    /// </summary>
    public class NumericUpDown : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(decimal), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<decimal>), typeof(NumericUpDown));

        private TextBox textBox = new TextBox();

        public NumericUpDown()
        {
            Grid grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition());
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition());
            grid.RowDefinitions.Add(new RowDefinition());
            Grid.SetRowSpan(textBox, 2);
            textBox.Text = Value.ToString(CultureInfo.CurrentCulture);
            textBox.LostFocus += delegate { ApplyText(); };
            grid.Children.Add(textBox);
            grid.Children.Add(CreateButton("\u25B2", 0, 1));
            grid.Children.Add(CreateButton("\u25BC", 1, -1));
            Content = grid;
        }

        private RepeatButton CreateButton(string text, int row, int step)
        {
            RepeatButton button = new RepeatButton();
            button.Content = text;
            button.FontSize = 6;
            Grid.SetColumn(button, 1);
            Grid.SetRow(button, row);
            button.Click += delegate { Value += step; };
            return button;
        }

        private void ApplyText()
        {
            decimal value;
            if (decimal.TryParse(textBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                Value = value;
            textBox.Text = Value.ToString(CultureInfo.CurrentCulture);
        }

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<decimal> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// The box counts from 0 up.
        /// </summary>
        private static object CoerceValue(DependencyObject d, object value)
        {
            return Math.Max(0m, (decimal)value);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown control = (NumericUpDown)d;
            control.textBox.Text = ((decimal)e.NewValue).ToString(CultureInfo.CurrentCulture);
            control.RaiseEvent(new RoutedPropertyChangedEventArgs<decimal>((decimal)e.OldValue, (decimal)e.NewValue, ValueChangedEvent));
        }
    }
}
