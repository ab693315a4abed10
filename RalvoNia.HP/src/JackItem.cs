/*
 * Content control that records the grid row and column it was created for.
 */
using System.Windows.Controls;
using PRIVEVEX.Properties;

namespace RalvoNia.HP
{
    public class JackItem : ContentControl
    {
        public int Row { get; set; }
		public int Column { get; set; }

        public JackItem(int row, int column)
		{
			Row = row;
			Column = column;
		}
    }
}
