/*
 * Runs the transfer paths between the program, a running register process and files. Programs go
 * down to one register, up into another register that reaches the same process, and out to .pgm
 * files and back. PLU and clerk sheets go out as CSV and come back in, a logo image is converted
 * and sent, and a keyboard layout goes down and then up. CSV and image files land under the user's
 * Personal folder, so each test deletes them itself, while .pgm files go under the fixture's data
 * folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Common.Define;
using Common.EcrData.Program;
using Main.MainForm;
using Main.Program;
using Main.Setting;
using Xunit;

namespace Main.Tests
{
    [Collection("app")]
    public class TransferTests
    {
        /// <summary>
        /// Sets the check column on every row and ticks only the listed rows, so earlier ticks are
        /// cleared. With no rows given, nothing stays ticked.
        /// </summary>
        private static void Tick(DataGridView dgv, params int[] rows)
        {
            for (int r = 0; r < dgv.RowCount; r++) dgv[0, r].Value = rows.Contains(r);
        }

        /// <summary>
        /// The last column holds the register name, and only rows whose name matches are ticked.
        /// Every row needs a value there, since ToString is called on it.
        /// </summary>
        private static void TickRegister(DataGridView dgv, string name)
        {
            for (int r = 0; r < dgv.RowCount; r++) dgv[0, r].Value = dgv[dgv.ColumnCount - 1, r].Value.ToString() == name;
        }

        [Fact]
        public void ProgramsGoDownToTheRegisterUpIntoAnotherAndThroughPgmFiles()
        {
            using (new Register(""))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                EcrInfo a = Register.AddAndConnect(main, "Pgm shop", "Till A");
                // Till B is stored with the same MAC address, so both registers reach the one
                // running process. B is never selected, so A stays the selected register.
                SetRegisterM.InsertData(new EcrInfo { StoreId = a.StoreId, RegDesc = "Till B", Model = "NR-400", CommType = "ETHERNET", MacAddr = Register.Mac, Printer = "RECEIPT,1ST" });
                int b = EcrInfo.GetRegIdwithDesc(a.StoreId, "Till B");

                // The clerk screen is opened and waited for before A's clerks are read. The first
                // clerk is then renamed ANNA and the whole set is stored again by delete then
                // insert.
                main.ShowChildForm(MainFormV.FormList.Clerk);
                Register.WaitDone(main);
                Common.EcrData.EcrData<Clerk> clerks = ClerkM.GetAllData(a.StoreId, a.RegId);
                clerks.DataUnit[0].Description = "ANNA";
                ClerkM.DeleteData(a.StoreId, a.RegId);
                ClerkM.InsertData(clerks, a.StoreId, a.RegId);

                main.ShowChildForm(MainFormV.FormList.ProgramDown);
                PgmDownV down = (PgmDownV)main.childForm;
                // The PLU and clerk programs are chosen by their command index and sent only to
                // Till A.
                Tick(down.dgvList, (int)ConstDefine.PgmDownCmdList.PLU, (int)ConstDefine.PgmDownCmdList.CLERK);
                TickRegister(down.dgvOption, "Till A");
                down.Controller.CommPgmUpDown(ConstDefine.CommDirection.DOWN);
                Register.WaitDone(main);
                // The last recorded message holds the transfer result, and it must not report a
                // NACK.
                Assert.DoesNotContain(Resources.Language.DescList.NACK, AppFixture.Messages.Last());

                main.ShowChildForm(MainFormV.FormList.ProgramUp);
                PgmUpV up = (PgmUpV)main.childForm;
                // The up list uses its own command enum, separate from the down list.
                Tick(up.dgvList, (int)ConstDefine.PgmUpCmdList.PLU, (int)ConstDefine.PgmUpCmdList.CLERK);
                TickRegister(up.dgvOption, "Till B");
                up.Controller.CommPgmUpDown(ConstDefine.CommDirection.UP);
                Register.WaitDone(main);
                // B receives A's renamed clerk and ten PLUs, which shows both programs passed
                // through the register.
                Assert.Equal("ANNA", ClerkM.GetAllData(a.StoreId, b).DataUnit[0].Description);
                Assert.Equal(10, PluM.GetAllData(a.StoreId, b).UnitCount);

                main.ShowChildForm(MainFormV.FormList.PgmIo);
                PgmIoV io = (PgmIoV)main.childForm;
                // The export folder sits under the data folder, which the fixture deletes at the
                // end of the run.
                io.txtPath.Text = Path.Combine(Common.SQLiteDatabase.DataFolder, "pgm");
                // Only the clerk program is ticked, so the file expected is clerk.pgm.
                Tick(io.dgvList, (int)ConstDefine.PgmUpCmdList.CLERK);
                io.Controller.ExportPgmFile();
                Register.WaitDone(main);
                Assert.True(File.Exists(Path.Combine(io.txtPath.Text, "clerk.pgm")));
                // With A's clerks cleared, the check below can pass only through the import.
                ClerkM.DeleteData(a.StoreId, a.RegId);
                io.Controller.ImportPgmFile();
                Register.WaitDone(main);
                Assert.Equal("ANNA", ClerkM.GetAllData(a.StoreId, a.RegId).DataUnit[0].Description);
            }
        }
    
        [Fact]
        public void PluSheetIsExportedAsCsvAndImportedBack()
        {
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                EcrInfo c = Register.AddOffline(main, "Csv shop", "Till C");
                // A CommC on the model's plu.pgm file with direction UP loads the template PLUs
                // into C's data without any register.
                PluM.PgmUpDown(new Communication.CommC(AppLibrary.AppLib_UI.GetResourcePath(c.Model) + "/plu.pgm", 1), c.StoreId, c.RegId, ConstDefine.CommDirection.UP);

                main.ShowChildForm(MainFormV.FormList.Excel);
                ExcelV excel = (ExcelV)main.childForm;
                // EXCEL is clicked where it shows on the tool bar.
                Control excelButton = excel.splitContainer1.Panel1.Controls.Find("btnExcel", false)[0];
                ((Button)excel.splitContainer1.Panel1.GetChildAtPoint(new System.Drawing.Point(excelButton.Left + 5, excelButton.Top + 5))).PerformClick();
                // The CSV folder is built from the store and register names with backslash
                // separators.
                string csvDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\" + "eSpresso" + @"\" + "Csv shop" + @"\" + "Till C" + @"\" + "CSV" + @"\";
                string file = csvDir + "PLU.csv";
                // Directory.Delete without recursion throws if the folder holds anything besides
                // PLU.csv.
                try
                {
                    string[] lines = File.ReadAllLines(file);
                    // The first line of the file is the header, and the next one holds PLU 1 with
                    // price 100.
                    Assert.StartsWith("1,PLU 1,100,", lines[1]);
                    lines[1] = lines[1].Replace("PLU 1", "MILK");
                    File.WriteAllLines(file, lines);
                    // ImportExcel reads the edited file into the sheet and SaveData stores it. The
                    // wait covers the save.
                    excel.Controller.ImportExcel(ExcelV.DataType.PLU);
                    excel.Controller.SaveData(ExcelV.DataType.PLU);
                    Register.WaitDone(main);
                }
                finally { File.Delete(file); Directory.Delete(csvDir); }
                // This check runs after the files are gone, because the imported value is already
                // in the database.
                Assert.Equal("MILK", PluM.GetAllData(c.StoreId, c.RegId).DataUnit[0].Description);
            }
        }

        [Fact]
        public void ClerkSheetShowsFlagsUnderTheirHeadersAndExportsWholeAfterImport()
        {
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                EcrInfo c = Register.AddOffline(main, "Clerk csv shop", "Till D");
                // A clerk with only TRAIN_CLERK set, so the export must show Y under that header
                // and N under ALLOW_X_REPORTS.
                Clerk trainee = new Clerk { Description = "ANNA", Code = 7 };
                trainee.SetStatus(Clerk.Status.TRAIN_CLERK, 1);
                Common.EcrData.EcrData<Clerk> clerks = new Common.EcrData.EcrData<Clerk>();
                clerks.AddUnit(trainee);
                ClerkM.InsertData(clerks, c.StoreId, c.RegId);

                main.ShowChildForm(MainFormV.FormList.Excel);
                ExcelV excel = (ExcelV)main.childForm;
                // The combo is set to CLERK to match the type that is exported.
                excel.cmbType.SelectedIndex = (int)ExcelV.DataType.CLERK;
                string csvDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\" + "eSpresso" + @"\" + "Clerk csv shop" + @"\" + "Till D" + @"\" + "CSV" + @"\";
                string file = csvDir + "CLERK.csv";
                try
                {
                    excel.Controller.ExportCsv(ExcelV.DataType.CLERK);
                    string[] exported = File.ReadAllLines(file);
                    string[] headers = exported[0].Split(',');
                    // The row is found by its first cell rather than its position, and First
                    // throws if no row starts with ANNA.
                    string[] anna = exported.Select(l => l.Split(',')).First(cells => cells[0] == "ANNA");
                    // Array.IndexOf returns -1 for a missing header, which would make the indexing
                    // throw.
                    Assert.Equal("Y", anna[Array.IndexOf(headers, Resources.Language.DescList.TRAIN_CLERK)]);
                    Assert.Equal("N", anna[Array.IndexOf(headers, Resources.Language.DescList.ALLOW_X_REPORTS)]);

                    // Exported again after the import, the sheet keeps all its columns.
                    excel.Controller.ImportExcel(ExcelV.DataType.CLERK);
                    excel.Controller.ExportCsv(ExcelV.DataType.CLERK);
                    // The export after the import must match the first one line for line.
                    Assert.Equal(exported, File.ReadAllLines(file));
                }
                finally { File.Delete(file); Directory.Delete(csvDir); }
            }
        }

        [Fact]
        public void ImageLogoIsConvertedAndSentToTheRegister()
        {
            string dir = Path.Combine(Common.SQLiteDatabase.DataFolder, "register");
            Directory.CreateDirectory(dir);
            string image = Path.Combine(dir, "logo.png");
            // A 200 by 100 white image with a black rectangle starting at (20,20).
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(200, 100))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
                {
                    g.Clear(System.Drawing.Color.White);
                    g.FillRectangle(System.Drawing.Brushes.Black, 20, 20, 100, 40);
                }
                bmp.Save(image);
            }
            // The register process gets the folder through --dir, and the converted image file is
            // looked for there afterwards.
            using (new Register("--dir \"" + dir + "\""))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                Register.AddAndConnect(main, "Logo shop", "Till L");
                main.ShowChildForm(MainFormV.FormList.ImageLogo);
                ImageLogoV view = (ImageLogoV)main.childForm;
                view.AddImage(image);
                view.chkPreImg.Checked = true;
                // Pixel (0,0) lies outside the black rectangle, so it must stay white after
                // conversion.
                Assert.Equal(System.Drawing.Color.White.ToArgb(), view.Controller.BmpDown.GetPixel(0, 0).ToArgb());
                view.Controller.UpdateData();
                view.Controller.ImageDown();
                Register.WaitDone(main);
                Assert.Equal(Resources.Language.DescList.MSG_DOWNLOADED + "\r\n", AppFixture.Messages.Last());
                // The register writes USERPRE.Img into the --dir folder, and its size must be 9600
                // bytes.
                Assert.Equal(9600, new FileInfo(Path.Combine(dir, "USERPRE.Img")).Length);
                // The program keeps its own copy under the Personal folder. These deletions run
                // only when the checks above pass.
                string imageDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\eSpresso\Logo shop\Till L\IMAGE";
                File.Delete(imageDir + @"\USERPRE.Img");
                Directory.Delete(imageDir);
            }
        }
    
        [Fact]
        public void KeyboardLayoutGoesDownAndUpIntoAnotherRegister()
        {
            using (new Register(""))
            using (MainFormV main = new MainFormV())
            {
                main.Show();
                EcrInfo a = Register.AddAndConnect(main, "Kbd shop", "Till K");
                main.ShowChildForm(MainFormV.FormList.KeyboardLayout);
                Application.DoEvents();
                Register.WaitDone(main);
                ProgramKeyBoard kbd = KeyboardLayoutM.GetAllData(a.StoreId, a.RegId);
                // Program key 0 is set to 400 and written back with the layout's current
                // description, font, colours and alignment, so only the key changes.
                kbd.SetProgramKey(0, 400);
                KeyboardLayoutM.UpdateKbdLayout(KeyboardLayoutM.GetDesc(a.StoreId, a.RegId, 0), KeyboardLayoutM.GetFont(a.StoreId, a.RegId),
                    KeyboardLayoutM.GetFontColor(a.StoreId, a.RegId), KeyboardLayoutM.GetBackColor(a.StoreId, a.RegId), KeyboardLayoutM.GetTextAlign(a.StoreId, a.RegId), a.StoreId, a.RegId, kbd);
                // ShowCurrentView reopens the screen so it shows the stored layout before btnDown
                // sends it.
                main.ShowCurrentView();
                Application.DoEvents();
                Register.WaitDone(main);
                MainFormTests.Click(main.childForm, "btnDown");
                Register.WaitDone(main);
                Assert.Equal(Resources.Language.DescList.MSG_DOWNLOADED + "\r\n", AppFixture.Messages.Last());

                // The second register, in another store, has the same MAC address and so reads
                // from the same process.
                EcrInfo b = Register.AddAndConnect(main, "Kbd shop 2", "Till K2");
                main.ShowChildForm(MainFormV.FormList.KeyboardLayout);
                Application.DoEvents();
                Register.WaitDone(main);
                // B must not start with 400, so the final check proves the upload.
                Assert.NotEqual(400, KeyboardLayoutM.GetAllData(b.StoreId, b.RegId).ProgramKey[0]);
                // btnUp reads the layout from the register into B's data.
                MainFormTests.Click(main.childForm, "btnUp");
                Register.WaitDone(main);
                Assert.Equal(400, KeyboardLayoutM.GetAllData(b.StoreId, b.RegId).ProgramKey[0]);
            }
        }
    }
}
