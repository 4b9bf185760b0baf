/*
 * Binds a 42-row, 13-column layout to its workbook in the startup folder, setting the fields
 * before Open and CreateTemplate(0); Clear blanks everything outside the header rows and columns.
 */
using System.Windows.Forms;

namespace FinMon
{
    class FT_RSKF1 : FormTemplate
    {
        public FT_RSKF1()
        {
            _hrowoffset = 1;
            nHeaderRows = 3;
            nHeaderColumns = 3;
            nTotalRows = 42;
            nTotalColumns = 13;
            Open(Application.StartupPath + "\\Расходы на содержание коечного фонда таб1.xls");
            CreateTemplate(0);
        }

        public override void Clear()
        {
            for (int r = nHeaderRows; r < nTotalRows; r++)
            {
                // Starts at nHeaderColumns, so rows 3–41 × columns 3–12 gives 39 × 10 = 390
                // cleared cells.
                for (int c = nHeaderColumns; c < nTotalColumns; c++)
                {
                    mycells[r, c].Value = null;
                }
            } 
        }
    }
}
