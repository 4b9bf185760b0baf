/*
 * Opens the same workbook with the same layout values as FT31_2019, then calls CreateTemplate(0);
 * Clear blanks rows 2–66 across columns 2–17.
 */
using System.Windows.Forms;

namespace FinMon
{
    class FT32_2019 : FormTemplate
    {
        public FT32_2019()
        {
            _hrowoffset = 7;
            nHeaderRows = 2;
            nHeaderColumns = 4;
            nTotalRows = 67;
            nTotalColumns = 18;
            Open(Application.StartupPath + "\\приложение31_2019.xls");
            CreateTemplate(0);
        }

        public override void Clear()
        {
            for (int r = nHeaderRows; r < nTotalRows; r++)
            {
                // Columns 2 and 3 are cleared even though nHeaderColumns is 4, giving 65 × 16 =
                // 1040 cells.
                for (int c = 2; c < nTotalColumns; c++)
                {
                    mycells[r, c].Value = null;
                }
            }                       
        } 
    }
}
