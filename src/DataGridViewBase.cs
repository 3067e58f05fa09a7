using System.Windows.Forms;

namespace JalsaVan
{
    /// <summary>
    /// The grid the ALTAVEX forms place: a DataGridView that paints without flicker.
    /// </summary>
    public class DataGridViewBase : DataGridView
    {
        public DataGridViewBase()
        {
            DoubleBuffered = true;
        }
    }
}
