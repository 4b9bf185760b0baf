/*
 * Sets a 21-row, 8-column layout, opens its workbook from the startup folder and calls
 * CreateTemplate(0); Clear blanks the cells below the three header rows.
 */
using System.Windows.Forms;

namespace FinMon
{
    class FTz4_2019 : FormTemplate
    {
        public FTz4_2019()
        {
            _hrowoffset = 5;
            nHeaderRows = 3;
            nHeaderColumns = 2;
            nTotalRows = 21;
            nTotalColumns = 8;
            Open(Application.StartupPath + "\\ЗП_отд_МО_2019.xls");
            CreateTemplate(0);
        }

        public override void Clear()
        {
            for (int r = nHeaderRows; r < nTotalRows; r++)
            {
                // The literal 2 equals nHeaderColumns here, so rows 3–20 × columns 2–7 gives 18 ×
                // 6 = 108 cleared cells.
                for (int c = 2; c < nTotalColumns; c++)
                {
                    mycells[r, c].Value = null;
                }
            }                       
        } 
    }
}
