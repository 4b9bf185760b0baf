/*
 * Sets a small 11-row, 7-column layout with four header rows and three header columns, opens its
 * workbook from the startup folder and calls CreateTemplate(0).
 */
using System.Windows.Forms;

namespace FinMon
{
    class FT77 : FormTemplate
    {
        public FT77()
        {
            _hrowoffset = 4;
            nHeaderRows = 4;
            nHeaderColumns = 3;
            nTotalRows = 11;
            nTotalColumns = 7;
            Open(Application.StartupPath + "\\приложение771.xls");
            CreateTemplate(0);
        }

        public override void Clear()
        {
            for (int r = nHeaderRows; r < nTotalRows; r++)
            {
                // Both header bands are kept, so rows 4–10 × columns 3–6 gives 7 × 4 = 28 cleared
                // cells.
                for (int c = nHeaderColumns; c < nTotalColumns; c++)
                {
                    mycells[r, c].Value = null;
                }
            }
        }
    }
}
