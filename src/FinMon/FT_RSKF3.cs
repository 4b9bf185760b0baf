/*
 * Binds a 46-row, 23-column layout to its workbook in the startup folder, setting the fields
 * before Open and CreateTemplate(0); Clear leaves the header rows and columns intact.
 */
using System.Windows.Forms;

namespace FinMon
{
    class FT_RSKF3 : FormTemplate
    {
        public FT_RSKF3()
        {
            _hrowoffset = 1;
            nHeaderRows = 3;
            nHeaderColumns = 3;
            nTotalRows = 46;
            nTotalColumns = 23;
            Open(Application.StartupPath + "\\Расходы на содержание коечного фонда таб3.xls");
            CreateTemplate(0);
        }

        public override void Clear()
        {
            for (int r = nHeaderRows; r < nTotalRows; r++)
            {
                // Starts at nHeaderColumns, so rows 3–45 × columns 3–22 gives 43 × 20 = 860
                // cleared cells.
                for (int c = nHeaderColumns; c < nTotalColumns; c++)
                {
                    mycells[r, c].Value = null;
                }
            } 
        }
    }
}
