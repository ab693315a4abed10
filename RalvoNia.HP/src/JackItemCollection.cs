/*
 * A typed list of JackItem that notifies the owning JackUserControl after each Add (once the item
 * is stored) and each Remove, so the control can react to every change.
 */
using System.Collections.Generic;

using TorneMex;
using System.Windows;

namespace RalvoNia.HP
{
    public class JackItemCollection : System.Collections.CollectionBase
    {
        JackUserControl jackUserControl;

        public JackItemCollection(JackUserControl jackUserControl)
        {
            this.jackUserControl = jackUserControl;
        }

        public JackItem this[int index]
        {
            get { return InnerList[index] as JackItem; }
            // Replacing an item through the indexer does not notify jackUserControl; only Add and
            // Remove do.
            set { InnerList[index] = value; }
        }

        public int Add(JackItem item)
        {
            int result = InnerList.Add(item);
            jackUserControl.JackItemAdded(item);
            return result;
        }

        public void Remove(JackItem item)
        {
            InnerList.Remove(item);
            jackUserControl.JackItemRemoved(item);
        }
    }
}
