/*
 * Sets a 65-row, 6-column layout, opens its workbook from the startup folder and calls
 * CreateTemplate(0); it does not override Clear, so the inherited version is used.
 */
using System.Windows.Forms;

namespace FinMon
{
    class FT7_2019 : FormTemplate
    {
        public FT7_2019()
        {
            _hrowoffset = 7;
            nHeaderRows = 3;
            nHeaderColumns = 2;
            nTotalRows = 65;
            nTotalColumns = 6;
            Open(Application.StartupPath + "\\приложение72019.xls");
            CreateTemplate(0);
        }
    }
}
