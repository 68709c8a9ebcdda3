/*
 * A DataGridView button column whose cells paint the column's one bitmap, unscaled and centred,
 * over the normal button. With no bitmap, the plain button shows.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    /// <summary>
    /// Button column whose buttons show a picture.
    /// </summary>
    public class ImageButtonColumn : DataGridViewButtonColumn
    {
        public ImageButtonColumn()
        {
            // New cells are copied from this template. Paint casts OwningColumn, so this cell only
            // works inside an ImageButtonColumn.
            CellTemplate = new ImageButtonCell();
        }

        public Bitmap Bitmap { get; set; }

        private class ImageButtonCell : DataGridViewButtonCell
        {
            protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
                DataGridViewElementStates elementState, object value, object formattedValue, string errorText,
                DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                var bitmap = ((ImageButtonColumn)OwningColumn).Bitmap;
                if (bitmap != null)
                    graphics.DrawImage(bitmap, cellBounds.X + (cellBounds.Width - bitmap.Width) / 2, cellBounds.Y + (cellBounds.Height - bitmap.Height) / 2);
            }
        }
    }
}
