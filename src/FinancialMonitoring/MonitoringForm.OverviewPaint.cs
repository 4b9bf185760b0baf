/*
 * Paints group header bands above the column headers of dataGridView39 by filling a rectangle in
 * the header background color and centring a caption in it, once for each of four column groups.
 * Each band's position and width are rebuilt from the current column widths on every paint. The
 * form's Dispose override also lives here.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.HPSF;
using NPOI.HSSF.Util;
using NPOI.HSSF.Record;

namespace FinancialMonitoring
{
    public partial class MonitoringForm : Form
    {
        private void dataGridView39_Paint(object sender, PaintEventArgs e)
        {
            // Centring on both axes places each caption in the middle of its band, both across and
            // down.
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Center;

            //Основной тариф
            int c1 = 2, w1 = 0;
            // The band's X is 2 plus the widths of the columns summed by this loop. Its width is
            // the sum of the columns summed by the next loop. With 100-pixel columns, this band
            // starts at 102 and is 100 wide.
            for (int j = 0; j < 1; j++)
            {
                c1 += dataGridView39.Columns[j].Width;
            }
            for (int j1 = 1; j1 < 2; j1++)
            {
                w1 += dataGridView39.Columns[j1].Width;
            }
            Rectangle r1 = new Rectangle();

            // Subtracting the scroll offset makes the band move with the columns when the grid is
            // scrolled sideways.
            r1.X = (c1 - dataGridView39.HorizontalScrollingOffset);
            r1.Y = 2;
            r1.Width = w1;
            // Y of 2 and a height of 45 are fixed pixel values, so the bands fit only a header row
            // at least that tall.
            r1.Height = 45;
            // The background fill covers the header text already drawn under the band, so only the
            // group caption shows there.
            e.Graphics.FillRectangle(new SolidBrush(dataGridView39.ColumnHeadersDefaultCellStyle.BackColor), r1);
            e.Graphics.DrawString("Основной тариф", dataGridView39.ColumnHeadersDefaultCellStyle.Font,
                new SolidBrush(dataGridView39.ColumnHeadersDefaultCellStyle.ForeColor), r1, strFormat);

            //Дополнительный тариф
            c1 = 2; w1 = 0;
            // X skips columns 0 to 2 but the width covers columns 2 and 3. With 100-pixel columns
            // this band starts at 302 and is 200 wide.
            for (int j = 0; j < 3; j++)
            {
                c1 += dataGridView39.Columns[j].Width;
            }
            for (int j1 = 2; j1 < 4; j1++)
            {
                w1 += dataGridView39.Columns[j1].Width;
            }
            r1.X = (c1 - dataGridView39.HorizontalScrollingOffset);
            r1.Y = 2;
            r1.Width = w1;
            r1.Height = 45;
            e.Graphics.FillRectangle(new SolidBrush(dataGridView39.ColumnHeadersDefaultCellStyle.BackColor), r1);
            e.Graphics.DrawString("Дополнительный тариф", dataGridView39.ColumnHeadersDefaultCellStyle.Font,
                new SolidBrush(dataGridView39.ColumnHeadersDefaultCellStyle.ForeColor), r1, strFormat);

            //Скорая помощь
            c1 = 2; w1 = 0;
            for (int j = 0; j < 5; j++)
            {
                c1 += dataGridView39.Columns[j].Width;
            }
            for (int j1 = 4; j1 < 6; j1++)
            {
                w1 += dataGridView39.Columns[j1].Width;
            }
            r1.X = (c1 - dataGridView39.HorizontalScrollingOffset);
            r1.Y = 2;
            r1.Width = w1;
            r1.Height = 45;
            e.Graphics.FillRectangle(new SolidBrush(dataGridView39.ColumnHeadersDefaultCellStyle.BackColor), r1);
            e.Graphics.DrawString("Скорая помощь", dataGridView39.ColumnHeadersDefaultCellStyle.Font,
                new SolidBrush(dataGridView39.ColumnHeadersDefaultCellStyle.ForeColor), r1, strFormat);

            //Выплаты стимулирующего характера
            c1 = 2; w1 = 0;
            for (int j = 0; j < 7; j++)
            {
                c1 += dataGridView39.Columns[j].Width;
            }
            for (int j1 = 6; j1 < 8; j1++)
            {
                w1 += dataGridView39.Columns[j1].Width;
            }
            r1.X = (c1 - dataGridView39.HorizontalScrollingOffset);
            r1.Y = 2;
            r1.Width = w1;
            r1.Height = 45;
            e.Graphics.FillRectangle(new SolidBrush(dataGridView39.ColumnHeadersDefaultCellStyle.BackColor), r1);
            e.Graphics.DrawString("Выплаты стим.х.", dataGridView39.ColumnHeadersDefaultCellStyle.Font,
                new SolidBrush(dataGridView39.ColumnHeadersDefaultCellStyle.ForeColor), r1, strFormat);

            // These settings are applied again on every repaint of the grid.
            dataGridView39.Columns[0].Frozen = true;
            dataGridView39.ReadOnly = true;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on an explicit dispose. The base class
            // then finishes disposal in either case.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
