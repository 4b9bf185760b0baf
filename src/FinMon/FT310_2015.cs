/*
 * Sets the inherited layout fields, then opens a workbook from the startup folder and calls
 * CreateTemplate(0); Clear blanks the data area below the header rows.
 */
using System.Windows.Forms;

namespace FinMon
{
    class FT310_2015 : FormTemplate
    {
        public FT310_2015()
        {
            _hrowoffset = 7;
            nHeaderRows = 2;
            nHeaderColumns = 4;
            nTotalRows = 65;
            nTotalColumns = 19;
            Open(Application.StartupPath + "\\приложение31_2015.xls");
            CreateTemplate(0);
        }

        public override void Clear()
        {
            for (int r = nHeaderRows; r < nTotalRows; r++)
            {
                // Begins at column 2, not nHeaderColumns (4), so rows 2–64 × columns 2–18 gives 63
                // × 17 = 1071 cleared cells.
                for (int c = 2; c < nTotalColumns; c++)
                {
                    mycells[r, c].Value = null;
                }
            }
            
        } 
    }
}
