using System.Windows.Controls;

namespace RalvoNia.HP
{
    /// <summary>
    /// A grid of jacks: each JackItem added to Items takes the row and column it names, and the
    /// grid grows to hold it.
    /// </summary>
    public class JackUserControl : UserControl
    {
        private Grid grid = new Grid();

        public JackUserControl()
        {
            Items = new JackItemCollection(this);
            Content = grid;
        }

        public JackItemCollection Items { get; private set; }

        public void JackItemAdded(JackItem item)
        {
            while (grid.RowDefinitions.Count <= item.Row)
                grid.RowDefinitions.Add(new RowDefinition());
            while (grid.ColumnDefinitions.Count <= item.Column)
                grid.ColumnDefinitions.Add(new ColumnDefinition());
            Grid.SetRow(item, item.Row);
            Grid.SetColumn(item, item.Column);
            grid.Children.Add(item);
        }

        public void JackItemRemoved(JackItem item)
        {
            grid.Children.Remove(item);
        }
    }
}
