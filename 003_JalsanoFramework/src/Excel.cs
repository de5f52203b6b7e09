/*
 * Drives a running spreadsheet application through COM late binding: each call on an application
 * object goes through Type.InvokeMember on a plain object reference, so no interop assembly is
 * needed. The constructor starts the application. AddWorkBook or AddNewDocument must run next,
 * because they fill the workbook, sheets-collection and current-sheet fields that most other
 * methods read. Cell reads and writes, formatting, borders, print setup and sheet management then
 * act either on the current sheet field or on the application's active sheet, depending on the
 * method. ExportDataTable and ExportReader build on SetCellValue to write tabular data and can
 * raise progress events. COM references held in fields are released by CloseExcelApplication,
 * which also quits the application, or by Dispose.
 */
using System;
using System.Reflection;
using System.Data;
using System.Runtime.InteropServices;

namespace Jalsano.Framework
{
    /// <summary>
    /// Exports data to excel using the attributes of excel through late-bound automation
    /// </summary>
    public class Excel : IDisposable
    {

        #region | Global Variable Declarations |

        // define global variables
        private object objBook;
        /// <summary>
        /// objBooks is the application's Workbooks collection and objBook the workbook added to it.
        /// Both are set by AddWorkBook or AddNewDocument and stay null until one of them runs.
        /// </summary>
        private object objBooks;

        /// <summary>
        /// Application object created in the constructor, from which every later lookup starts.
        /// CloseExcelApplication and Dispose set it to null, after which methods that dereference
        /// it throw NullReferenceException.
        /// </summary>
        private object objExcelApp;
        /// <summary>
        /// Scratch range shared by many methods. Each call overwrites it; some methods release it
        /// and reset it to null before returning, while others leave the last range here for
        /// CloseExcelApplication or Dispose to release.
        /// </summary>
        private object objRange;

        // define object variables
        private object objSheet;

        /// <summary>
        /// objSheets is the workbook's Worksheets collection, and objSheet, declared above, is the
        /// current sheet that the cell methods address. objSheet starts at sheet 1 and is moved by
        /// ActivateSheet, SetSheetName, SetMargins and CopyAndPasteSheet.
        /// </summary>
        private object objSheets;

        // define exportstatus delegate

        public delegate void EventExportStatus(int Percent);
        /// <summary>
        /// Backing delegate for onExportStatus. ExportDataTable reads it directly to raise
        /// progress, and it is null while no handler is attached.
        /// </summary>
        private EventExportStatus exportstatus;
        public event EventExportStatus onExportStatus
        {
            add
            {
                // Lock-free subscribe: take a snapshot of the field, build a combined delegate
                // from it, and store it only if the field still equals the snapshot.
                // CompareExchange returns the value it found, so a mismatch means another thread
                // changed the field, and the loop retries with that newer value.
                EventExportStatus ExportStatus, tmpEvent;
                tmpEvent = this.exportstatus;
                do
                {
                    ExportStatus = tmpEvent;
                    EventExportStatus newEvent = ExportStatus + value;
                    tmpEvent = System.Threading.Interlocked.CompareExchange(ref this.exportstatus, newEvent, ExportStatus);
                }
                while (tmpEvent != ExportStatus);
            }
            remove
            {
                // Same retry loop as add, but removing the handler. If value was never attached,
                // delegate subtraction returns the snapshot unchanged and the swap writes the same
                // delegate back.
                EventExportStatus ExportStatus, tmpEvent;
                tmpEvent = this.exportstatus;
                do
                {
                    ExportStatus = tmpEvent;
                    EventExportStatus newEvent = ExportStatus - value;
                    tmpEvent = System.Threading.Interlocked.CompareExchange(ref this.exportstatus, newEvent, ExportStatus);

                }
                while (tmpEvent != ExportStatus);
            }
        }
        #endregion

        #region | Global Constant Declarations |

        // define globals constants
        public enum Alignment
        {
            /// <summary>
            /// SetFooter builds a page-setup property name from these member names, as Left, Center
            /// or Right followed by Footer, so renaming a member changes which property is set.
            /// </summary>
            Left,
            Center,
            Right
        }
        /// <summary>
        /// SetMargins casts the chosen member to int and writes it to the sheet's page-setup
        /// Orientation, so these explicit values are what the application receives.
        /// </summary>
        public enum Orientation
        {
            xlPortrait = 1,
            xlLandscape = 2
        };
        #endregion

        #region | Global Types |

        // defines globals types

        public struct SelectionProp
        {
            /// <summary>
            /// MergeCell and SetCellProperties skip the two alignment fields when they are 0, so a
            /// default-constructed struct leaves alignment untouched. WrapText, Orientation,
            /// AddIndent and ShrinkToFit are written on every call.
            /// </summary>
            public int HorizontalAlignment;
            public int VerticalAlignment;
            public bool WrapText;
            public int Orientation;
            public bool AddIndent;
            public bool ShrinkToFit;
            public bool MergeCells;
        }

        /// <summary>
        /// Every field is object so that null can mean leave this font setting unchanged. SetFont
        /// writes only the non-null fields, and Size must hold a whole number whose text form
        /// long.Parse accepts.
        /// </summary>
        public struct XLFont
        {
            public object Name;
            public object Bold;
            public object Italic;
            public object Size;
            public object Strikethrough;
            public object Superscript;
            public object Subscript;
            public object OutlineFont;
            public object Shadow;
            public object Underline;
            public object ColorIndex;
        }
        #endregion

        #region | Class Constructor and Destructor |

        /// <summary>
        /// Creates an object of the Excel
        /// </summary>
        public Excel()
        {
            try
            {
                // Type.GetTypeFromProgID returns null when the ProgID is not registered, and
                // Activator.CreateInstance then throws ArgumentNullException. Either failure
                // reaches the caller as a plain Exception carrying the original.
                Type typClass = Type.GetTypeFromProgID("Excel.Application");
                objExcelApp = Activator.CreateInstance(typClass);
            }
            catch (Exception Ex)
            {
                // The rethrow keeps the message and stores the original as InnerException, so
                // callers that need the specific error type must look there. InvokeMember reports
                // errors raised by a member as TargetInvocationException, so the COM error itself
                // can sit one level deeper still. The same wrapping repeats in several methods
                // below.
                throw new Exception(Ex.Message, Ex);
            }
        }

        #endregion

        #region | Class Methods |

        /// <summary>
        /// Sheet is passed straight to Worksheets.Item, so it may be a 1-based index or a sheet
        /// name. The found sheet becomes the current sheet field and is selected, which makes it
        /// the active sheet that the application-level Range calls in MergeCell, SetFont and
        /// similar methods resolve against.
        /// </summary>
        public void ActivateSheet(object Sheet)
        {
            try
            {
                object[] varIndex = new object[1];
                varIndex[0] = Sheet;

                objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);
                objSheet.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objSheet, null);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
        }

        /// <summary>
        /// Adds a Excel File from template
        /// </summary>
        /// <param name="Template">File the PATH Excel File</param>
        /// <returns>Returns (instance of object) for excel application object</returns>
        public object AddWorkBook(string Template)
        {
            try
            {
                object[] varIndex = new object[1];
                // An empty Template leaves varIndex unused, and Add is then called with no
                // arguments, creating a default blank workbook. A non-empty path is passed as
                // Add's template argument. A null Template throws on Length, and that error is
                // rethrown wrapped.
                if (Template.Length > 0)
                {
                    varIndex[0] = Template;
                }

                objBooks = objExcelApp.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, objExcelApp, null);
                objBook = objBooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, objBooks, Template.Length > 0 ? varIndex : null);

                // Worksheets and its first item are cached in the shared fields. Collection
                // indexes start at 1, so index 1 is the first sheet, and cell methods address it
                // until another sheet is made current.
                objSheets = objBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, objBook, null);
                varIndex = new object[1];
                varIndex[0] = 1;

                objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            // The returned object is the same reference held in objBook, which this instance keeps
            // using and releases itself on close or dispose.
            return objBook;
        }
        public void AddWorksheet()
        {
            // All four arguments of Worksheets.Add are Missing.Value, so the application uses its
            // defaults for position, count and type. The new sheet is not stored in objSheet, so
            // cell methods keep writing to the previous current sheet.
            object[] varIndex = new object[4];
            varIndex[0] = System.Reflection.Missing.Value;
            varIndex[1] = System.Reflection.Missing.Value;
            varIndex[2] = System.Reflection.Missing.Value;
            varIndex[3] = System.Reflection.Missing.Value;
            objSheets.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, objSheets, varIndex);
        }

        /// <summary>
        /// Builds a whole-row address from the number, so 5 becomes "5:5". It selects that row on
        /// the current sheet and reads RowHeight from the selection's EntireRow, which moves the
        /// selection to that row as a side effect.
        /// </summary>
        public object GetRowHeight(int RowRange)
        {
            try
            {
                object varResult;
                object[] varIndex = new object[2];
                object objSelection;

                varIndex[0] = RowRange + ":" + RowRange;
                varIndex[1] = System.Reflection.Missing.Value;

                object trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
                trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);
                // Selection reflects the range selected just above, so EntireRow spans the full
                // row whatever columns the range covered.
                object ttselection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);
                objSelection = ttselection.GetType().InvokeMember("EntireRow", BindingFlags.GetProperty, null, ttselection, null);

                varResult = objSelection.GetType().InvokeMember("RowHeight", BindingFlags.GetProperty, null, objSelection, null);
                Marshal.ReleaseComObject(objSelection);
                objSelection = null;

                Marshal.ReleaseComObject(trange); trange = null;

                return varResult;
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
        }

        /// <summary>
        /// Selects the range through the application's Range, so it is resolved on the active
        /// sheet, then sets its NumberFormat to the month/day/year pattern. Only how the cells are
        /// displayed changes; their values stay the same.
        /// </summary>
        public void FormatDate(string cellRange)
        {
            object[] varIndex = new object[2];
            varIndex[0] = cellRange;
            varIndex[1] = System.Reflection.Missing.Value;
            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            object obj = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);

            varIndex = new object[1];

            varIndex[0] = "mm/dd/yyyy";

            obj.GetType().InvokeMember("NumberFormat", BindingFlags.SetProperty, null, objRange, varIndex);

        }
        /// <summary>
        /// Closes the Excel Application
        /// </summary>
        public void CloseExcelApplication()
        {
            // Children are released before their parents, and Quit is invoked while the
            // application reference is still valid. Every field ends null, so a second call skips
            // all releases and only runs GC.Collect.
            if (objRange != null)
                Marshal.ReleaseComObject(objRange);
            objRange = null;
            if (objSheet != null)
                Marshal.ReleaseComObject(objSheet);
            objSheet = null;
            if (objSheets != null)
                Marshal.ReleaseComObject(objSheets);
            objSheets = null;
            if (objBook != null)
                Marshal.ReleaseComObject(objBook);
            objBook = null;

            if (objBooks != null)
                Marshal.ReleaseComObject(objBooks);
            objBooks = null;

            if (objExcelApp != null)
            {
                objExcelApp.GetType().InvokeMember("Quit", BindingFlags.InvokeMethod, null, objExcelApp, null);
                Marshal.ReleaseComObject(objExcelApp);
            }
            objExcelApp = null;
            GC.Collect();
        }

        /// <summary>
        /// Closes the workbook
        /// </summary>
        /// <param name="SaveChanges"></param>
        /// <param name="FileName"></param>
        /// <param name="RouteWorkbook"></param>
        public void CloseWorkbook(bool SaveChanges, string FileName, object RouteWorkbook)
        {
            // Does nothing when no workbook is held. The three arguments follow the workbook Close
            // order: save flag, file name, routing flag.
            if (objBook != null)
            {
                object[] varIndex = new object[3];
                varIndex[0] = SaveChanges; varIndex[1] = FileName; varIndex[2] = RouteWorkbook;
                try
                {
                    objBook.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, objBook, varIndex);
                }
                catch { }
                // Any error from Close is swallowed, and the reference is dropped regardless.
                // Later SaveWorkBook and CloseWorkbook calls therefore see no workbook, while
                // objSheets and objSheet still point at the closed book's sheets.
                objBook = null;
            }
        }
        /// <summary>
        /// Gets the name of the sheet.
        /// </summary>
        /// <param name="Index">The index.</param>
        /// <returns></returns>
        public string GetSheetName(int Index)
        {
            object varResult = "";
            // Index is 1-based. The current sheet field is borrowed for the lookup and put back
            // afterwards. If reading Name throws, the restore below is skipped, and the field
            // stays on the looked-up sheet.
            object prevSheet = objSheet;

            try
            {
                object[] varIndex = new object[1];
                varIndex[0] = Index;

                objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);
                varResult = objSheet.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, objSheet, null);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            // The current sheet field is put back to the sheet that was current before this call.
            objSheet = prevSheet;
            // A null Name becomes an empty string, so the result is never null.
            if (varResult == null) varResult = "";
            return varResult.ToString();
        }

        /// <summary>
        /// Alerts the users.
        /// </summary>
        /// <param name="Enabled">if set to <c>true</c> [enabled].</param>
        public void DisplayAlerts(bool Enabled)
        {
            object[] varIndex = new object[1];

            // Setting false stops the application's confirmation dialogs, such as those raised
            // when SaveAs would replace a file or when a sheet is deleted. Those dialogs would
            // otherwise wait for a user during an automated run.
            varIndex[0] = Enabled;
            objExcelApp.GetType().InvokeMember("DisplayAlerts", BindingFlags.SetProperty, null, objExcelApp, varIndex);
            varIndex = null;
        }

        /// <summary>
        /// Gets the cell ex.
        /// </summary>
        /// <param name="Row">The row.</param>
        /// <param name="Col">The col.</param>
        /// <returns></returns>
        public string GetCellEx(int Row, int Col)
        {
            // Turns a 1-based column number into letters and appends the row. Col / 26 is integer
            // division, so Fix receives a number that is already whole and returns it unchanged.
            string colRow = "";
            long ColDiv = 0L, ColMod = 0L;

            // Two-letter case. Col 28 gives ColDiv 1 and ColMod 2, so the letters are A then B,
            // and row 4 becomes AB4.
            if (Col > 26)
            {
                ColDiv = Fix(Col / 26);
                ColMod = Col % 26;

                // A remainder of 0 marks the last column of a block, so the first letter steps
                // back by one and the second is Z. Col 52 gives ColDiv 2 and ColMod 0, hence AZ;
                // with 64 + 0 the second character would be the one before A.
                if (ColMod == 0L)
                {
                    colRow = (char)(64L + (ColDiv - 1L)) + "";
                    colRow = colRow + "Z";
                }
                else
                {

                    colRow = (char)(64L + ColDiv) + "";
                    colRow = colRow + (char)(64L + ColMod) + "";
                }
            }
            else
            {

                // Columns 1 to 26 map straight to A to Z, so 3 gives C and 26 gives Z.
                colRow = (char)(64 + Col) + "";
            }
            // The row number is appended as it is, so GetCellEx(10, 27) returns AA10.
            return (colRow + Row);
        }

        /// <summary>
        /// Gets the number of sheets within the workbook
        /// </summary>
        /// <returns>number of sheets within the workbook</returns>
        public int GetSheetCount()
        {
            object varResult;
            try
            {
                // Count comes back boxed, and the cast below unboxes it as int.
                varResult = objSheets.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, objSheets, null);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
            return (int)varResult;
        }

        /// <summary>
        /// Gets the value within the specified cell
        /// </summary>
        /// <param name="Row">row within the cell</param>
        /// <param name="Col">col within the cell</param>
        /// <returns>Returns value within the specified cell</returns>
        public object GetCellValue(int Row, int Col)
        {
            object[] varIndex = new object[2];
            // The address comes from GetCellEx, and the value is read from the current sheet field
            // rather than the active sheet. The range is released before returning, so only the
            // value leaves the method.
            varIndex[0] = GetCellEx(Row, Col);
            varIndex[1] = System.Reflection.Missing.Value;

            objRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            object coValue = objRange.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, objRange, null);

            Marshal.ReleaseComObject(objRange);
            objRange = null;
            return coValue;
        }

        /// <summary>
        /// Gets the value within the specified cell
        /// </summary>
        /// <param name="Cell"></param>
        /// <returns>Returns value within the specified cell</returns>
        public object GetCellValue(string Cell)
        {
            object[] varIndex = new object[2];
            // Address form of the overload above, for example "B7"; the range is resolved on the
            // current sheet field and released the same way.
            varIndex[0] = Cell;
            varIndex[1] = System.Reflection.Missing.Value;

            objRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            object coValue = objRange.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, objRange, null);

            Marshal.ReleaseComObject(objRange);
            objRange = null;
            return coValue;
        }

        /// <summary>
        /// Exports the data within the dataset to the Excel Workbook
        /// </summary>
        /// <param name="StartRow">row location of data</param>
        /// <param name="StartCol">col location of data</param>
        /// <param name="Data">the data</param>
        /// <param name="ShowHeading">whether headings should be displayed or not</param>
        public void ExportDataTable(int StartRow, int StartCol, DataTable Data, bool ShowHeading)
        {
            // StartRow and StartCol are 1-based, as GetCellEx expects. With ShowHeading, the
            // column captions fill StartRow, and the data starts one row lower.
            int col = 0, row = 0;
            int ColNo = StartCol;
            int RowNo = StartRow;

            if (ShowHeading == true)
            {
                for (col = 0; col < Data.Columns.Count; col++)
                {
                    // Caption returns the column's ColumnName when no caption has been set, so
                    // every heading has text.
                    this.SetCellValue(RowNo, ColNo, Data.Columns[col].Caption);
                    ColNo += 1;
                }
                RowNo += 1;
            }

            ColNo = StartCol;
            // Cells are written one by one through SetCellValue, so a table of r rows and c
            // columns costs r times c COM round trips.
            for (row = 0; row < Data.Rows.Count; row++)
            {
                for (col = 0; col < Data.Columns.Count; col++)
                {
                    this.SetCellValue(RowNo, ColNo, Data.Rows[row][col]);
                    //trigger event if event exists
                    if (exportstatus != null)
                    {
                        // Progress is computed per row but raised for every cell. With 4 rows,
                        // each cell of row index 0 reports 25 and the last row reports 100. The
                        // division runs only inside the loop, so an empty table raises nothing and
                        // never divides by zero.
                        int PercentDone = (row + 1) * 100 / Data.Rows.Count;
                        exportstatus(PercentDone);
                    }
                    ColNo += 1;
                }
                ColNo = StartCol;
                RowNo += 1;
            }
        }

        /// <summary>
        /// Unlike ExportDataTable, every value is written as text: each field goes through
        /// ToString, which yields an empty string for DBNull. A null reader writes nothing. The
        /// reader is read to its end here but not closed.
        /// </summary>
        public void ExportReader(int StartRow, int StartCol, IDataReader DataReader, bool ShowHeading)
        {
            int col = 0;
            if (DataReader != null)
            {
                if (ShowHeading == true)
                {
                    // Headings are the reader's field names. i walks the sheet columns while col
                    // walks the reader fields, and both advance together.
                    for (int i = StartCol; i < StartCol + DataReader.FieldCount; i++)
                    {
                        this.SetCellValue(StartRow, i, DataReader.GetName(col));
                        col += 1;
                    }

                    StartRow += 1;
                }

                // StartRow is reused as the running output row, so after the headings it already
                // points at the first data row.
                while (DataReader.Read())
                {
                    col = 0;
                    for (int i = StartCol; i < StartCol + DataReader.FieldCount; i++)
                    {
                        string strValue = DataReader.GetValue(col).ToString();
                        // CR LF pairs are reduced to a single LF, the line break used inside a
                        // cell.
                        strValue = strValue.Replace("\r\n", "\n");
                        this.SetCellValue(StartRow, i, strValue);
                        col += 1;
                    }

                    StartRow += 1;
                }
            }
        }
        /// <summary>
        /// Returns a preset for MergeCell and SetCellProperties. Both alignment codes are non-zero,
        /// so both are applied, and every flag is off with orientation 0.
        /// </summary>
        public SelectionProp GetDefaultSelectionProp()
        {
            SelectionProp objSelectionProperties = new SelectionProp();
            objSelectionProperties.HorizontalAlignment = -4108;
            objSelectionProperties.VerticalAlignment = -4107;
            objSelectionProperties.WrapText = false;
            objSelectionProperties.Orientation = 0;
            objSelectionProperties.AddIndent = false;
            objSelectionProperties.ShrinkToFit = false;
            objSelectionProperties.MergeCells = false;
            return (objSelectionProperties);
        }


        /// <summary>
        /// Merges a cell and formats it using following properties
        /// </summary>
        /// <param name="CellRange">Cell / Cell Range Combination</param>
        /// <param name="SelectionProperties">properties for Selection</param>
        public void MergeCell(string CellRange, SelectionProp SelectionProperties)
        {
            object[] varIndex = new object[2];
            varIndex[0] = CellRange;
            varIndex[1] = System.Reflection.Missing.Value;

            // Uses the application's Range, so CellRange is resolved on the active sheet rather
            // than objSheet. The range is selected, and the application's Selection is formatted
            // and then merged, which leaves the selection on CellRange.
            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            object objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);

            //Set the Selection property lists
            varIndex = new object[1];

            // A zero alignment means keep the current one; other values are passed through as the
            // application's alignment codes.
            if (SelectionProperties.HorizontalAlignment != 0)
            {
                varIndex[0] = SelectionProperties.HorizontalAlignment;
                objSelection.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, objSelection, varIndex);
            }
            if (SelectionProperties.VerticalAlignment != 0)
            {
                varIndex[0] = SelectionProperties.VerticalAlignment;
                objSelection.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, objSelection, varIndex);
            }
            varIndex[0] = SelectionProperties.WrapText;
            objSelection.GetType().InvokeMember("WrapText", BindingFlags.SetProperty, null, objSelection, varIndex);

            varIndex[0] = SelectionProperties.ShrinkToFit;
            objSelection.GetType().InvokeMember("ShrinkToFit", BindingFlags.SetProperty, null, objSelection, varIndex);

            varIndex[0] = SelectionProperties.Orientation;
            objSelection.GetType().InvokeMember("Orientation", BindingFlags.SetProperty, null, objSelection, varIndex);

            varIndex[0] = SelectionProperties.AddIndent;
            objSelection.GetType().InvokeMember("AddIndent", BindingFlags.SetProperty, null, objSelection, varIndex);

            // Merge runs last, after every format setting has been written to the selection.
            objSelection.GetType().InvokeMember("Merge", BindingFlags.InvokeMethod, null, objSelection, null);

        }

        /// <summary>
        /// Unmerges a particular cell
        /// </summary>
        /// <param name="CellRange"></param>
        public void UnMergeCell(string CellRange)
        {
            object[] varIndex = new object[2];
            varIndex[0] = CellRange;
            varIndex[1] = System.Reflection.Missing.Value;

            // Selects CellRange on the active sheet and splits any merged area in the selection
            // back into single cells.
            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            object objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);
            objSelection.GetType().InvokeMember("UnMerge", BindingFlags.InvokeMethod, null, objSelection, null);
        }

        public int RemoveWorksheet(object Sheet)
        {
            // Sheet can be a 1-based index or a name. Returns the sheet count after the delete, or
            // 0 when the lookup, the delete or the count fails, because both catch blocks return
            // the initial value. Confirmation prompts for the delete depend on the DisplayAlerts
            // setting.
            object objDelete;
            object varResult = 0;

            try
            {
                object[] varIndex = new object[1];

                varIndex[0] = Sheet;
                try
                {
                    objDelete = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);
                    objDelete.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod, null, objDelete, null);

                    varResult = objSheets.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, objSheets, null);
                    return (int)varResult;
                }
                catch
                {
                    return (int)varResult;
                }
            }
            catch
            {
                return (int)varResult;
            }
            finally
            {
                objDelete = null;
            }
        }

        /// <summary>
        /// Saves a workbook
        /// </summary>
        /// <param name="filename"></param>
        public void SaveWorkBook(string filename)
        {
            if (objBook != null)
            {
                // Does nothing when no workbook is held. SaveAs receives the path and a fixed
                // file-format code as its first two arguments, and its remaining parameters keep
                // their defaults.
                object[] varIndex = { filename, -4143 };
                objBook.GetType().InvokeMember("SaveAs", BindingFlags.InvokeMethod, null, objBook, varIndex);
            }
        }
        public void SaveWorkBook(string filename, bool overwrite)
        {

            // With overwrite, any existing file is deleted first so that SaveAs writes to a free
            // path. File.Delete throws if the file is in use, and nothing is saved in that case.
            if (overwrite)
            {
                if (System.IO.File.Exists(filename))
                    System.IO.File.Delete(filename);
            }
            SaveWorkBook(filename);


        }

        /// <summary>
        /// Sets the cell properties
        /// </summary>
        /// <param name="CellRange">Cell/CellRange to be selected</param>
        /// <param name="SelectionProperties">SelectionProperties</param>
        public void SetCellProperties(string CellRange, SelectionProp SelectionProperties)
        {
            object[] varIndex = new object[2];
            varIndex[0] = CellRange;
            varIndex[1] = System.Reflection.Missing.Value;

            // Same property sequence as MergeCell on the active sheet's selection, but without the
            // final merge.
            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            object objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);

            //Set the Selection property lists


            varIndex = new object[1];

            if (SelectionProperties.HorizontalAlignment != 0)
            {
                varIndex[0] = SelectionProperties.HorizontalAlignment;
                objSelection.GetType().InvokeMember("HorizontalAlignment", BindingFlags.SetProperty, null, objSelection, varIndex);
            }
            if (SelectionProperties.VerticalAlignment != 0)
            {
                varIndex[0] = SelectionProperties.VerticalAlignment;
                objSelection.GetType().InvokeMember("VerticalAlignment", BindingFlags.SetProperty, null, objSelection, varIndex);
            }
            varIndex[0] = SelectionProperties.WrapText;
            objSelection.GetType().InvokeMember("WrapText", BindingFlags.SetProperty, null, objSelection, varIndex);

            varIndex[0] = SelectionProperties.ShrinkToFit;
            objSelection.GetType().InvokeMember("ShrinkToFit", BindingFlags.SetProperty, null, objSelection, varIndex);

            varIndex[0] = SelectionProperties.Orientation;
            objSelection.GetType().InvokeMember("Orientation", BindingFlags.SetProperty, null, objSelection, varIndex);

            varIndex[0] = SelectionProperties.AddIndent;
            objSelection.GetType().InvokeMember("AddIndent", BindingFlags.SetProperty, null, objSelection, varIndex);

        }

        /// <summary>
        /// Sets the border of the cells in a cell range
        /// </summary>
        /// <param name="CellRange">cell range</param>
        public void SetBorder(string CellRange)
        {
            object[] varIndex;
            object objSelection, objBorders;

            // Draws a full grid around and inside CellRange. Border items 7 to 12 are the ones the
            // six-flag overload maps to Left, Top, Bottom, Right, InsideVertical and
            // InsideHorizontal, and each gets line style 1, weight 2 and color index -4105.
            object objBorder = null;

            varIndex = new object[2];
            varIndex[0] = CellRange;
            varIndex[1] = System.Reflection.Missing.Value;

            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);
            objBorders = objSelection.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objSelection, null);

            for (int i = 7; i <= 12; i++)
            {
                // Each item has its own try, so a border whose settings the application refuses is
                // skipped, and the remaining borders are still set. Each border reference is
                // released whether its settings succeed or fail.
                try
                {
                    varIndex = new object[1];
                    varIndex[0] = i;
                    objBorder = objBorders.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objBorders, varIndex);

                    varIndex[0] = 1;
                    objBorder.GetType().InvokeMember("LineStyle", BindingFlags.SetProperty, null, objBorder, varIndex);

                    varIndex[0] = 2;
                    objBorder.GetType().InvokeMember("Weight", BindingFlags.SetProperty, null, objBorder, varIndex);

                    varIndex[0] = -4105;
                    objBorder.GetType().InvokeMember("ColorIndex", BindingFlags.SetProperty, null, objBorder, varIndex);
                    if (objBorder != null)
                        Marshal.ReleaseComObject(objBorder);
                    objBorder = null;
                }
                catch
                {
                    if (objBorder != null)
                        Marshal.ReleaseComObject(objBorder);
                    objBorder = null;
                }
            }
            if (objBorder != null)
                Marshal.ReleaseComObject(objBorder);
            objBorder = null;
            // The selection and Borders objects are released here, while the selected range stays
            // in objRange until a close or dispose method releases it.
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(objBorders); objBorders = null;
            GC.Collect();
        }

        /// <summary>
        /// Sets the background colour index of the cell.
        /// </summary>
        /// <param name="Range"></param>
        /// <param name="ColorIndex"></param>
        public void SetCellBackground(string Range, int ColorIndex)
        {
            object[] varIndex = new object[2];
            varIndex[0] = Range;
            varIndex[1] = System.Reflection.Missing.Value;

            // The range comes from the current sheet field but is then selected, and the
            // application selects only on the active sheet. objSheet therefore has to be the
            // active sheet, as ActivateSheet makes it.
            objRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            object objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);

            object objInterior;

            objInterior = objSelection.GetType().InvokeMember("Interior", BindingFlags.GetProperty, null, objSelection, null);

            varIndex = new object[1];
            varIndex[0] = ColorIndex;

            // ColorIndex is a position in the workbook's color palette, not an RGB value.
            objInterior.GetType().InvokeMember("ColorIndex", BindingFlags.SetProperty, null, objInterior, varIndex);
            Marshal.ReleaseComObject(objInterior); objInterior = null;
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(objRange); objRange = null;
        }

        /// <summary>
        /// Sets the value within the Specific Cell
        /// </summary>
        /// <param name="Row">row within the cell</param>
        /// <param name="Col">col within the cell</param>
        /// <param name="Data">data</param>
        public void SetCellValue(int Row, int Col, object Data)
        {
            object[] varIndex = new object[2];
            // Writes Data to the current sheet at the address from GetCellEx, so row 2, column 28
            // goes to AB2. Both export methods call this once per cell.
            varIndex[0] = GetCellEx(Row, Col);
            varIndex[1] = System.Reflection.Missing.Value;

            objRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            varIndex = new object[1];

            varIndex[0] = Data;

            objRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, objRange, varIndex);
            Marshal.ReleaseComObject(objRange); objRange = null;
        }

        /// <summary>
        /// Sets the value within the Specific Cell
        /// </summary>
        /// <param name="Cell">Cell</param>
        /// <param name="Data">data</param>
        public void SetCellValue(string Cell, object Data)
        {
            object[] varIndex = new object[2];
            // Address form, for example "C5". A multi-cell address such as "A1:B2" writes the same
            // value into every cell of the range.
            varIndex[0] = Cell;
            varIndex[1] = System.Reflection.Missing.Value;

            objRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            varIndex = new object[1];

            varIndex[0] = Data;

            objRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, objRange, varIndex);
            Marshal.ReleaseComObject(objRange); objRange = null;
        }

        public void SetCellValue(string[] Cell, object[] Data)
        {
            object[] varIndex;


            // Cell[i] receives Data[i], so Data needs at least as many entries as Cell. Otherwise
            // an IndexOutOfRangeException stops the loop part way, after the earlier cells have
            // been written.
            for (int i = 0; i <= Cell.GetUpperBound(0); i++)
            {
                varIndex = new object[2];
                varIndex[0] = Cell[i];
                varIndex[1] = System.Reflection.Missing.Value;

                objRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);

                varIndex = new object[1];
                varIndex[0] = Data[i];

                objRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, objRange, varIndex);


            }
            // At this point objRange holds only the range from the last pass of the loop.
            Marshal.ReleaseComObject(objRange);
            objRange = null;
        }

        public void SetColumnHidden(string ColumnRange)
        {
            // Hides every column the range touches, so "B2:D2" hides columns B to D. It selects
            // the range on the current sheet and sets Hidden on the selection's EntireColumn.
            object[] varIndex = new object[2];
            varIndex[0] = ColumnRange;
            varIndex[1] = System.Reflection.Missing.Value;

            object objColumn;

            object trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);
            object tobjSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);
            objColumn = tobjSelection.GetType().InvokeMember("EntireColumn", BindingFlags.GetProperty, null, tobjSelection, null);

            varIndex = new object[1];
            varIndex[0] = true;

            objColumn.GetType().InvokeMember("Hidden", BindingFlags.SetProperty, null, objColumn, varIndex);



            Marshal.ReleaseComObject(objColumn); objColumn = null;
            Marshal.ReleaseComObject(trange); trange = null;

        }

        public void SetColumnWidth(string ColumnRange, double Width)
        {
            // Worksheet.Columns accepts a letter range such as "A:C". The columns are selected,
            // and ColumnWidth is set through the selection, in the application's character-width
            // units.
            object[] varIndex = new object[2];
            varIndex[0] = ColumnRange;
            varIndex[1] = System.Reflection.Missing.Value;

            object objSelection;

            object columns = objSheet.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, objSheet, varIndex);
            columns.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, columns, null);
            objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);

            varIndex = new object[1];
            varIndex[0] = Width;

            objSelection.GetType().InvokeMember("ColumnWidth", BindingFlags.SetProperty, null, objSelection, varIndex);
            Marshal.ReleaseComObject(columns); columns = null;
        }

        public void ColumnBestFit(string ColumnRange)
        {
            // Autofits the columns named by ColumnRange, such as "A:D", so each fits its widest
            // content. The columns are selected as a side effect.
            object[] varIndex = new object[2];
            varIndex[0] = ColumnRange;
            varIndex[1] = System.Reflection.Missing.Value;

            object objSelection;

            object columns = objSheet.GetType().InvokeMember("Columns", BindingFlags.GetProperty, null, objSheet, varIndex);
            columns.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, columns, null);
            objSelection = columns.GetType().InvokeMember("EntireColumn", BindingFlags.GetProperty, null, columns, null);
            objSelection.GetType().InvokeMember("AutoFit", BindingFlags.InvokeMethod, null, objSelection, null);
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(columns); columns = null;
        }

        public void SetRowHidden(string RowRange)
        {
            // Always hides; the two-argument overload below can show rows again. RowRange can be a
            // row address such as "3:5" or any cell address whose rows should be hidden.
            object[] varIndex = new object[2];
            varIndex[0] = RowRange;
            varIndex[1] = System.Reflection.Missing.Value;

            object objSelection;

            object trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);
            object tobjSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);
            objSelection = tobjSelection.GetType().InvokeMember("EntireRow", BindingFlags.GetProperty, null, tobjSelection, null);

            varIndex = new object[1];
            varIndex[0] = true;

            objSelection.GetType().InvokeMember("Hidden", BindingFlags.SetProperty, null, objSelection, varIndex);
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(trange); trange = null;
        }

        public void SetRowHidden(string RowRange, bool Hide)
        {
            // Hide is written as given, so false shows rows that were hidden earlier.
            object[] varIndex = new object[2];
            varIndex[0] = RowRange;
            varIndex[1] = System.Reflection.Missing.Value;

            object objSelection;

            object trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);
            object tobjSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);

            objSelection = tobjSelection.GetType().InvokeMember("EntireRow", BindingFlags.GetProperty, null, tobjSelection, null);

            varIndex = new object[1];
            varIndex[0] = Hide;

            objSelection.GetType().InvokeMember("Hidden", BindingFlags.SetProperty, null, objSelection, varIndex);
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(trange); trange = null;
        }

        public void SetRowHeight(string RowRange, double Height)
        {
            // Height is in points and applies to each whole row of RowRange, so "2:4" sets rows 2,
            // 3 and 4.
            object[] varIndex = new object[2];
            varIndex[0] = RowRange;
            varIndex[1] = System.Reflection.Missing.Value;

            object objSelection;

            object trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);

            object tobjSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);

            objSelection = tobjSelection.GetType().InvokeMember("EntireRow", BindingFlags.GetProperty, null, tobjSelection, null);

            varIndex = new object[1];
            varIndex[0] = Height;

            objSelection.GetType().InvokeMember("RowHeight", BindingFlags.SetProperty, null, objSelection, varIndex);
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(trange); trange = null;
        }

        /// <summary>
        /// Sets the Font of the cell.
        /// </summary>
        /// <param name="CellRange">CellRange</param>
        /// <param name="xlFont">XLfont structure containing fields for XL font</param>
        public void SetFont(string CellRange, XLFont xlFont)
        {
            // Reads the Font of the active sheet's selection and writes only the XLFont fields
            // that are not null, so unset fields keep their current values.
            object[] varIndex = new object[2];
            varIndex[0] = CellRange;
            varIndex[1] = System.Reflection.Missing.Value;

            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            object objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);

            object objFont = objSelection.GetType().InvokeMember("Font", BindingFlags.GetProperty, null, objSelection, null);

            //Set the Selection property lists

            varIndex = new object[1];

            if (xlFont.Bold != null)
            {
                varIndex[0] = xlFont.Bold;
                objFont.GetType().InvokeMember("Bold", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            if (xlFont.ColorIndex != null)
            {
                varIndex[0] = xlFont.ColorIndex;
                objFont.GetType().InvokeMember("ColorIndex", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            if (xlFont.Italic != null)
            {
                varIndex[0] = xlFont.Italic;
                objFont.GetType().InvokeMember("Italic", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            if (xlFont.Name != null)
            {
                varIndex[0] = xlFont.Name;
                objFont.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            if (xlFont.OutlineFont != null)
            {
                varIndex[0] = xlFont.OutlineFont;
                objFont.GetType().InvokeMember("OutlineFont", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            if (xlFont.Shadow != null)
            {
                varIndex[0] = xlFont.Shadow;
                objFont.GetType().InvokeMember("Shadow", BindingFlags.SetProperty, null, objFont, varIndex);
            }

            if (xlFont.Size != null)
            {
                // Size goes through its text form, and only values from 1 to 408 are applied. 12
                // is set, while 0 or 409 is skipped without any error, and a value like 10.5 makes
                // long.Parse throw FormatException.
                if (long.Parse(xlFont.Size.ToString()) > 0 & long.Parse(xlFont.Size.ToString()) < 409)
                {
                    varIndex[0] = xlFont.Size;
                    objFont.GetType().InvokeMember("Size", BindingFlags.SetProperty, null, objFont, varIndex);
                }
            }
            if (xlFont.Strikethrough != null)
            {
                varIndex[0] = xlFont.Strikethrough;
                objFont.GetType().InvokeMember("Strikethrough", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            if (xlFont.Subscript != null)
            {
                varIndex[0] = xlFont.Subscript;
                objFont.GetType().InvokeMember("Subscript", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            if (xlFont.Superscript != null)
            {
                varIndex[0] = xlFont.Superscript;
                objFont.GetType().InvokeMember("Superscript", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            if (xlFont.Underline != null)
            {
                varIndex[0] = xlFont.Underline;
                objFont.GetType().InvokeMember("Underline", BindingFlags.SetProperty, null, objFont, varIndex);
            }
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(objFont); objFont = null;
        }

        public void MoveSheetBefore(string MoveBeforeSheet, string SheetName)
        {
            // Fetches both sheets by name and calls Move on MoveBeforeSheet with the other sheet
            // as the Before argument, so MoveBeforeSheet ends up directly in front of SheetName.
            // The local objSheet hides the field of the same name, so the current sheet does not
            // change.
            object[] varIndex = new object[1];
            varIndex[0] = MoveBeforeSheet;

            object objMoveBefore = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);

            varIndex[0] = SheetName;
            object objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);

            varIndex[0] = objSheet;
            objMoveBefore.GetType().InvokeMember("Move", BindingFlags.InvokeMethod, null, objMoveBefore, varIndex);
        }

        /// <summary>
        /// Move is called with Before missing and After set, so MoveAfterSheet is placed after
        /// SheetName.
        /// </summary>
        public void MoveSheetAfter(string MoveAfterSheet, string SheetName)
        {
            object[] varIndex = new object[1];
            varIndex[0] = MoveAfterSheet;

            object objMoveAfter = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);

            varIndex[0] = SheetName;
            object objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);

            // A new two-slot array is needed because the After argument is the second parameter of
            // Move. The local objSheet hides the field here too, leaving the current sheet
            // unchanged.
            varIndex = new object[2];
            varIndex[0] = System.Reflection.Missing.Value;
            varIndex[1] = objSheet;
            objMoveAfter.GetType().InvokeMember("Move", BindingFlags.InvokeMethod, null, objMoveAfter, varIndex);
        }

        /// <summary>
        /// Sets the name of the sheet.
        /// </summary>
        /// <param name="Sheet">The sheet.</param>
        /// <param name="SheetName">Name of the sheet.</param>
        public void SetSheetName(object Sheet, string SheetName)
        {
            object varResult = 0;

            try
            {
                // Sheet may be a 1-based index or the sheet's current name. The renamed sheet
                // becomes the current sheet field without being selected, so later cell methods
                // write to it. A name the application rejects, such as one already in use,
                // surfaces as the wrapped exception below.
                object[] varIndex = new object[1];
                varIndex[0] = Sheet;

                objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);

                varIndex[0] = SheetName;

                objSheet.GetType().InvokeMember("Name", BindingFlags.SetProperty, null, objSheet, varIndex);

                varResult = objSheets.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, objSheets, null);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
        }

        /// <summary>
        /// Sets the print margin properties for the page
        /// </summary>
        /// <param name="Sheet">sheet</param>
        /// <param name="Left">left margin</param>
        /// <param name="Right">right margin</param>
        /// <param name="Top">top margin</param>
        /// <param name="Bottom">bottom margin</param>
        /// <param name="Header">header margin</param>
        /// <param name="Footer">footer margin</param>
        /// <param name="Orientation">orientation [either portrait or landscape]</param>
        public void SetMargins(object Sheet, double Left, double Right, double Top, double Bottom, double Header, double Footer, Orientation Orientation)
        {
            // Delegates with a zoom of 100, which prints at normal size.
            SetMargins(Sheet, Left, Right, Top, Bottom, Header, Footer, Orientation, 100);
        }

        /// <summary>
        /// Sets the print margin properties for the page
        /// </summary>
        /// <param name="Sheet">sheet</param>
        /// <param name="Left">left margin</param>
        /// <param name="Right">right margin</param>
        /// <param name="Top">top margin</param>
        /// <param name="Bottom">bottom margin</param>
        /// <param name="Header">header margin</param>
        /// <param name="Footer">footer margin</param>
        /// <param name="Orientation">orientation [either portrait or landscape]</param>
        /// <param name="ZoomRange">zoom range</param>
        public void SetMargins(object Sheet, double Left, double Right, double Top, double Bottom, double Header, double Footer, Orientation Orientation, int ZoomRange)
        {
            try
            {
                object objSelection;
                object[] varIndex = new object[1];
                varIndex[0] = Sheet;

                // The sheet looked up here also becomes the current sheet field for later cell
                // methods.
                objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);

                objSelection = objSheet.GetType().InvokeMember("PageSetup", BindingFlags.GetProperty, null, objSheet, null);
                varIndex = new object[1];

                // Each margin is given in inches and uses the same slot twice. The inches go to
                // InchesToPoints, the result overwrites the slot, and that value is written to the
                // page-setup property, so 0.75 inches becomes 54 points.
                varIndex[0] = Left;
                varIndex[0] = objExcelApp.GetType().InvokeMember("InchesToPoints", BindingFlags.InvokeMethod, null, objExcelApp, varIndex);

                objSelection.GetType().InvokeMember("LeftMargin", BindingFlags.SetProperty, null, objSelection, varIndex);
                varIndex[0] = Right;

                varIndex[0] = objExcelApp.GetType().InvokeMember("InchesToPoints", BindingFlags.InvokeMethod, null, objExcelApp, varIndex);

                objSelection.GetType().InvokeMember("RightMargin", BindingFlags.SetProperty, null, objSelection, varIndex);
                varIndex[0] = Top;

                varIndex[0] = objExcelApp.GetType().InvokeMember("InchesToPoints", BindingFlags.InvokeMethod, null, objExcelApp, varIndex);

                objSelection.GetType().InvokeMember("TopMargin", BindingFlags.SetProperty, null, objSelection, varIndex);
                varIndex[0] = Bottom;

                varIndex[0] = objExcelApp.GetType().InvokeMember("InchesToPoints", BindingFlags.InvokeMethod, null, objExcelApp, varIndex);

                objSelection.GetType().InvokeMember("BottomMargin", BindingFlags.SetProperty, null, objSelection, varIndex);
                varIndex[0] = Header;

                varIndex[0] = objExcelApp.GetType().InvokeMember("InchesToPoints", BindingFlags.InvokeMethod, null, objExcelApp, varIndex);

                objSelection.GetType().InvokeMember("HeaderMargin", BindingFlags.SetProperty, null, objSelection, varIndex);
                varIndex[0] = Footer;

                varIndex[0] = objExcelApp.GetType().InvokeMember("InchesToPoints", BindingFlags.InvokeMethod, null, objExcelApp, varIndex);

                objSelection.GetType().InvokeMember("FooterMargin", BindingFlags.SetProperty, null, objSelection, varIndex);

                // Orientation is sent as its int value, 1 for portrait or 2 for landscape, and
                // Zoom as a percentage.
                varIndex[0] = (int)Orientation;

                objSelection.GetType().InvokeMember("Orientation", BindingFlags.SetProperty, null, objSelection, varIndex);

                varIndex[0] = ZoomRange;
                objSelection.GetType().InvokeMember("Zoom", BindingFlags.SetProperty, null, objSelection, varIndex);

            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }

        }
        /// <summary>
        /// Displays the excel sheet.
        /// </summary>
        /// <param name="releaseObject">if set to <c>true</c> [release object].</param>
        public void ShowExcel(bool releaseObject)
        {
            object[] varIndex = new object[1];
            varIndex[0] = true;

            // Makes the application window visible and sets UserControl with the same true value,
            // handing the instance over to the user.
            objExcelApp.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, objExcelApp, varIndex);
            objExcelApp.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, objExcelApp, varIndex);
        }

        public void InsertCopiedCell(string RowRange, string RowToInsert)
        {
            object[] varIndex = new object[2];

            varIndex[0] = RowRange;
            varIndex[1] = System.Reflection.Missing.Value;

            object trange, objRows;

            // Copies RowRange on the current sheet to the clipboard, then selects RowToInsert and
            // inserts the copied cells there, pushing existing cells down. ("3:3", "6:6") puts a
            // copy of row 3 above the old row 6.
            trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);
            objRows = trange.GetType().InvokeMember("Copy", BindingFlags.GetProperty, null, trange, null);

            varIndex = new object[2];

            varIndex[0] = RowToInsert;
            varIndex[1] = System.Reflection.Missing.Value;
            trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);
            objRows = trange.GetType().InvokeMember("Insert", BindingFlags.GetProperty, null, trange, null);
            Marshal.ReleaseComObject(trange); trange = null;
        }

        public void SetBorder(string CellRange, bool Left, bool Top, bool Bottom, bool Right)
        {
            object[] varIndex, colIndex;
            object objSelection, objBorders;
            // Flag i maps to border item 7 + i, so Left is 7, Top 8, Bottom 9 and Right 10,
            // following the order of this array.
            object[] objParam = { Left, Top, Bottom, Right };
            object objBorder = null;

            varIndex = new object[2];

            varIndex[0] = CellRange;
            varIndex[1] = System.Reflection.Missing.Value;

            // Like the single-argument overload, this resolves CellRange through the application's
            // Range, so it works on the active sheet and leaves it selected.
            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);
            objBorders = objSelection.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objSelection, null);

            colIndex = new object[1];

            // Only flagged sides get line style 1 and weight 2. Unflagged sides keep whatever
            // border they had, and no color is set.
            for (int i = 0; i < 4; i++)
            {
                if ((bool)objParam[i] == true)
                {
                    colIndex[0] = 7 + i;
                    objBorder = objBorders.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objBorders, colIndex);
                    colIndex[0] = 1;
                    objBorder.GetType().InvokeMember("LineStyle", BindingFlags.SetProperty, null, objBorder, colIndex);
                    colIndex[0] = 2;
                    objBorder.GetType().InvokeMember("Weight", BindingFlags.SetProperty, null, objBorder, colIndex);
                }
            }

            if (objBorder != null)
            {
                Marshal.ReleaseComObject(objBorder);
                objBorder = null;
            }
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(objBorders); objBorders = null;
            GC.Collect();
        }

        public void SetBorder(string CellRange, bool Left, bool Top, bool Bottom, bool Right, bool InsideVertical, bool InsideHorizontal)
        {
            object[] varIndex, colIndex;
            object objSelection, objBorders;
            // Extends the four-flag overload with InsideVertical as item 11 and InsideHorizontal
            // as item 12, using the same 7 + i mapping over six flags.
            object[] objParam = { Left, Top, Bottom, Right, InsideVertical, InsideHorizontal };
            object objBorder = null;

            varIndex = new object[2];

            varIndex[0] = CellRange;
            varIndex[1] = System.Reflection.Missing.Value;

            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objRange, null);

            objSelection = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);
            objBorders = objSelection.GetType().InvokeMember("Borders", BindingFlags.GetProperty, null, objSelection, null);

            colIndex = new object[1];

            for (int i = 0; i < 6; i++)
            {
                if ((bool)objParam[i] == true)
                {
                    colIndex[0] = 7 + i;
                    objBorder = objBorders.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objBorders, colIndex);
                    colIndex[0] = 1;
                    objBorder.GetType().InvokeMember("LineStyle", BindingFlags.SetProperty, null, objBorder, colIndex);
                    colIndex[0] = 2;
                    objBorder.GetType().InvokeMember("Weight", BindingFlags.SetProperty, null, objBorder, colIndex);
                }
            }

            if (objBorder != null)
            {
                Marshal.ReleaseComObject(objBorder);
                objBorder = null;
            }
            Marshal.ReleaseComObject(objSelection); objSelection = null;
            Marshal.ReleaseComObject(objBorders); objBorders = null;
            GC.Collect();
        }


        /// <summary>
        /// Function to set cell's indentation
        /// </summary>
        /// <param name="CellRange"> indicates the range of cells to indent</param>
        /// <param name="NoOfIndents">indicates the number of indents</param>
        public void SetCellIncreaseIndent(string CellRange, int NoOfIndents)
        {
            try
            {
                object[] varIndex = new object[1];

                varIndex[0] = CellRange;

                // Resolves the address on the current sheet and calls InsertIndent with the count,
                // adding that many indent levels to each cell. No selection is made here.
                objRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);

                varIndex = new object[1];
                varIndex[0] = NoOfIndents;
                objRange.GetType().InvokeMember("InsertIndent", BindingFlags.InvokeMethod, null, objRange, varIndex);
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
        }

        /// <summary>
        /// Sets the cut copy mode on or off
        /// </summary>
        /// <param name="CutCopyMode">if set to <c>true</c> [cut copy mode].</param>
        public void CutCopyMode(bool CutCopyMode)
        {
            object[] varIndex = new object[1];

            // Setting false clears the pending copy and its marching border, so the copied cells
            // can no longer be pasted.
            varIndex[0] = CutCopyMode;

            objExcelApp.GetType().InvokeMember("CutCopyMode", BindingFlags.SetProperty, null, objExcelApp, varIndex);
        }

        /// <summary>
        /// Sets the cell selection.
        /// </summary>
        /// <param name="Cell">The cell.</param>
        public void SetCellSelection(string Cell)
        {
            object[] varIndex = new object[2];
            varIndex[0] = Cell;
            varIndex[1] = System.Reflection.Missing.Value;

            // Looks up Cell on the current sheet and invokes Select on it, then releases the
            // range.
            objRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            objRange.GetType().InvokeMember("Select", BindingFlags.GetProperty, null, objRange, null);

            Marshal.ReleaseComObject(objRange); objRange = null;
        }

        /// <summary>
        /// Copies the specified row range.
        /// </summary>
        /// <param name="RowRange">The row range.</param>
        public void Copy(string RowRange)
        {
            object[] varIndex = new object[2];

            varIndex[0] = RowRange;
            varIndex[1] = System.Reflection.Missing.Value;

            object trange, objRows;

            // Selects RowRange on the current sheet and copies it to the clipboard. Paste or
            // InsertCopiedCell can then place it, and CutCopyMode(false) clears it.
            trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);
            objRows = trange.GetType().InvokeMember("Copy", BindingFlags.GetProperty, null, trange, null);
        }

        /// <summary>
        /// Copies and paste sheet from one to another
        /// </summary>
        /// <param name="Sheet">Sheet to be copies</param>
        public void CopyAndPasteSheet(string Sheet)
        {
            object[] varIndex = new object[1];

            varIndex[0] = Sheet;
            // Makes the named sheet current and selects it, then copies it with Before missing and
            // After set to the last sheet, so the copy is appended at the end of the workbook. The
            // current sheet field stays on the source sheet, not on the copy.
            objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);
            objSheet.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, objSheet, null);
            varIndex = new object[2];
            varIndex[0] = System.Reflection.Missing.Value;
            varIndex[1] = GetLastSheet();
            objSheet.GetType().InvokeMember("Copy", BindingFlags.InvokeMethod, null, objSheet, varIndex);
        }

        /// <summary>
        /// Displays the grid lines.
        /// </summary>
        /// <param name="GridLines">if set to <c>true</c> [grid lines].</param>
        public void DisplayGridLines(bool GridLines)
        {
            object[] varIndex = new object[1];

            varIndex[0] = GridLines;
            // Gridlines are a window setting, so this acts on the active window and therefore on
            // whichever sheet is active there, which is not necessarily objSheet.
            object objWindow = objExcelApp.GetType().InvokeMember("ActiveWindow", BindingFlags.GetProperty, null, objExcelApp, null);
            objWindow.GetType().InvokeMember("DisplayGridlines", BindingFlags.SetProperty, null, objWindow, varIndex);
            Marshal.ReleaseComObject(objWindow); objWindow = null;
        }

        /// <summary>
        /// Gets the last sheet.
        /// </summary>
        /// <returns></returns>
        public object GetLastSheet()
        {
            try
            {
                object varResult;
                object[] varIndex = new object[1];

                // Because indexes are 1-based, the sheet count is also the index of the last
                // sheet: with 3 sheets, Item(3) is returned.
                varIndex[0] = this.GetSheetCount();
                varResult = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);

                return varResult;
            }
            catch (Exception Ex)
            {
                throw new Exception(Ex.Message, Ex);
            }
        }

        /// <summary>
        /// Makes the cell value as text.
        /// </summary>
        /// <param name="CellRange">The cell range.</param>
        public void MakeCellAsText(string CellRange)
        {
            object[] varIndex;


            varIndex = new object[2];

            varIndex[0] = CellRange;
            varIndex[1] = System.Reflection.Missing.Value;

            // Resolves CellRange through the application, so it is on the active sheet. It applies
            // the text format code @, so values entered afterwards are kept as typed instead of
            // being converted to numbers or dates.
            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);

            varIndex = new object[1];
            varIndex[0] = "@";

            objRange.GetType().InvokeMember("NumberFormat", BindingFlags.SetProperty, null, objRange, varIndex);
            Marshal.ReleaseComObject(objRange); objRange = null;
        }

        /// <summary>
        /// Pastes the clipboard contents into the specified range
        /// </summary>
        /// <param name="RowRange"></param>
        public void Paste(string RowRange)
        {
            object[] varIndex = new object[2];

            varIndex[0] = RowRange;
            varIndex[1] = System.Reflection.Missing.Value;

            // Selects the destination on the current sheet and calls Paste on the active sheet,
            // which places the clipboard contents at that selection. Copy has to run first.
            object trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);

            object Activesheet = objExcelApp.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, objExcelApp, null);
            Activesheet.GetType().InvokeMember("Paste", BindingFlags.InvokeMethod, null, Activesheet, null);
            Marshal.ReleaseComObject(trange); trange = null;
            Marshal.ReleaseComObject(Activesheet); Activesheet = null;
        }

        public void Paste(string RowRange, int OptionValue)
        {
            object[] varIndex = new object[2];

            varIndex[0] = RowRange;
            varIndex[1] = System.Reflection.Missing.Value;
            object SelectionCells;

            object trange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);

            trange.GetType().InvokeMember("Select", BindingFlags.InvokeMethod, null, trange, null);

            object Activesheet = objExcelApp.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, objExcelApp, null);

            Activesheet.GetType().InvokeMember("Paste", BindingFlags.InvokeMethod, null, Activesheet, null);

            // PasteSpecial takes Paste, Operation, SkipBlanks and Transpose in that order.
            // OptionValue chooses what is pasted, the operation is fixed at -4142, blanks are
            // pasted, and nothing is transposed. It runs on the selection left by the plain Paste
            // above.
            varIndex = new object[4];

            varIndex[0] = OptionValue;
            varIndex[1] = -4142;
            varIndex[2] = false;
            varIndex[3] = false;
            SelectionCells = objExcelApp.GetType().InvokeMember("Selection", BindingFlags.GetProperty, null, objExcelApp, null);
            SelectionCells.GetType().InvokeMember("PasteSpecial", BindingFlags.InvokeMethod, null, SelectionCells, varIndex);
            Marshal.ReleaseComObject(SelectionCells); SelectionCells = null;
            Marshal.ReleaseComObject(Activesheet); Activesheet = null;
            Marshal.ReleaseComObject(trange); trange = null;
        }

        /// <summary>
        /// Adds a new document
        /// </summary>
        /// <param name="FilePath">specifies the file to be saved and added</param>
        public void AddNewDocument(string FilePath)
        {
            object[] varIndex = new object[1];
            varIndex[0] = FilePath;

            // Sets up the workbook, sheets and current sheet 1 the same way as AddWorkBook with no
            // template, then saves straight away to FilePath with overwrite, which deletes any
            // existing file there first.
            objBooks = objExcelApp.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, objExcelApp, null);
            objBook = objBooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, objBooks, null);
            objSheets = objBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, objBook, null);
            varIndex = new object[1];
            varIndex[0] = 1;
            objSheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);
            SaveWorkBook(FilePath, true);


        }

        /// <summary>
        /// Prints the titles.
        /// </summary>
        /// <param name="RowRange">The row range.</param>
        public void PrintTitles(string RowRange)
        {

            object[] varIndex = new object[1];
            varIndex[0] = RowRange;

            // Sets PrintTitleRows on the active sheet's page setup, so a value such as "$1:$2"
            // repeats those rows at the top of every printed page.
            object ActiveSheet = objExcelApp.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, objExcelApp, null);
            object pagesetup = ActiveSheet.GetType().InvokeMember("PageSetup", BindingFlags.GetProperty, null, ActiveSheet, null);
            pagesetup.GetType().InvokeMember("PrintTitleRows", BindingFlags.SetProperty, null, pagesetup, varIndex);
            Marshal.ReleaseComObject(pagesetup);

            Marshal.ReleaseComObject(ActiveSheet);

        }

        public void SetFooter(string Footer, Alignment Align)
        {
            object[] varIndex = new object[1];

            varIndex[0] = Footer;

            object ActiveSheet = objExcelApp.GetType().InvokeMember("ActiveSheet", BindingFlags.GetProperty, null, objExcelApp, null);

            object pagesetup = ActiveSheet.GetType().InvokeMember("PageSetup", BindingFlags.GetProperty, null, ActiveSheet, null);

            // The enum value is formatted by its name, so Center gives CenterFooter.
            pagesetup.GetType().InvokeMember(Align + "Footer", BindingFlags.SetProperty, null, pagesetup, varIndex);
            Marshal.ReleaseComObject(pagesetup);
            pagesetup = null;
            Marshal.ReleaseComObject(ActiveSheet);
            ActiveSheet = null;

        }


        public void InsertPageBreak(string CellRange)
        {
            object[] varIndex = new object[1];

            // Adds a horizontal page break at CellRange on the current sheet. HPageBreaks.Add
            // receives the resolved range and puts the break above that cell's row.
            varIndex[0] = CellRange;

            object objPageBreaks;
            object objPageRange;

            objPageBreaks = objSheets.GetType().InvokeMember("HPageBreaks", BindingFlags.GetProperty, null, objSheet, null);
            objPageRange = objSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objSheet, varIndex);
            // The same slot first holds the address for Range and then holds the range itself for
            // Add.
            varIndex[0] = objPageRange;

            objPageBreaks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, objPageBreaks, varIndex);
        }

        /// <summary>
        /// Usefull while importing the excel: removes every sheet whose used range
        /// has fewer rows than the given count
        /// </summary>
        /// <param name="CheckAterRows"></param>
        internal void RemoveEmptySheet(int CheckAterRows)
        {
            try
            {
                object[] varIndex = new object[1] { 0 };
                // GetSheetCount is read again at each test of the loop condition, so the bound
                // shrinks as sheets are deleted. An empty sheet's UsedRange still counts one row,
                // so with CheckAterRows 2 a blank sheet is removed. With 3 sheets where sheet 2 is
                // short, it is deleted, remaining 2 is below 3, i steps back, and the next pass
                // checks the former sheet 3 at index 2.
                for (int i = 1; i <= this.GetSheetCount(); i++)
                {
                    varIndex[0] = i;
                    object ttworksheet = objSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, objSheets, varIndex);
                    object usedrange = ttworksheet.GetType().InvokeMember("UsedRange", BindingFlags.GetProperty, null, ttworksheet, null);
                    object rowcount = usedrange.GetType().InvokeMember("Rows", BindingFlags.GetProperty, null, usedrange, null);

                    object totalrows = rowcount.GetType().InvokeMember("Count", BindingFlags.GetProperty, null, rowcount, null);
                    if (Convert.ToInt32(totalrows) < CheckAterRows)
                    {
                        // Deleting through the name leaves the current sheet field as it was
                        // before GetSheetName.
                        int sheetCount = this.GetSheetCount();
                        // RemoveWorksheet returns 0 when the delete fails, as it does for the only
                        // remaining sheet. The index then stays where it is and the loop moves on.
                        int remaining = this.RemoveWorksheet(this.GetSheetName(i));
                        // Step back only when a sheet was removed, because the sheets after the
                        // deleted one move down by one index.
                        if (remaining > 0 && remaining < sheetCount)
                            i--;
                    }
                }
            }
            catch
            {
                // throw; rethrows the same exception with its stack trace, unlike the wrapping
                // used in other methods.
                throw;
            }
        }

        /// <summary>
        /// Makes the column value as text.
        /// </summary>
        /// <param name="ColumnRange">The column range.</param>
        public void MakeColumnAsText(string ColumnRange)
        {
            object[] varIndex;

            varIndex = new object[2];

            varIndex[0] = ColumnRange;
            varIndex[1] = System.Reflection.Missing.Value;

            // Same as MakeCellAsText, for a column address such as "C:C". The range comes from the
            // application and so refers to the active sheet.
            objRange = objExcelApp.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, objExcelApp, varIndex);

            varIndex = new object[1];
            varIndex[0] = "@";

            objRange.GetType().InvokeMember("NumberFormat", BindingFlags.SetProperty, null, objRange, varIndex);
            Marshal.ReleaseComObject(objRange); objRange = null;
        }

        // add a finalizer in case the object is not disposed
        ~Excel()
        {
            // Dispose(false) does no work below, so the finalizer releases no COM object and does
            // not quit the application.
            Dispose(false);
        }
        #endregion


        // utility methods
        /// <summary>
        /// Fixes the specified value.
        /// </summary>
        /// <param name="Value">The value.</param>
        /// <returns></returns>
        private long Fix(double Value)
        {
            // Returns the floor of the value. 2.7 gives 2. -1.5 casts to -1, which is greater than
            // the value, so -2 is returned.
            if (Value >= (long)Value)
                return ((long)(Value));
            else
                return (((long)Value) - 1);
        }

        /// <summary>
        /// Performs Garbage Collection and Releases COM Objects
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // SuppressFinalize follows the release, since the finalizer would have nothing left to
            // do.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Performs Garbage Collection and Releases COM Objects
        /// </summary>
        /// <param name="isDisposing">if set to <c>true</c> [is disposing].</param>
        public void Dispose(bool isDisposing)
        {
            // Releases the same fields in the same order as CloseExcelApplication but without
            // Quit, so the application is not asked to close. Only the isDisposing path does any
            // work.
            if (isDisposing)
            {
                if (objRange != null)
                    Marshal.ReleaseComObject(objRange);
                objRange = null;
                if (objSheet != null)
                    Marshal.ReleaseComObject(objSheet);
                objSheet = null;
                if (objSheets != null)
                    Marshal.ReleaseComObject(objSheets);
                objSheets = null;
                if (objBook != null)
                    Marshal.ReleaseComObject(objBook);
                objBook = null;


                if (objBooks != null)
                    Marshal.ReleaseComObject(objBooks);
                objBooks = null;

                if (objExcelApp != null)
                    Marshal.ReleaseComObject(objExcelApp);
                objExcelApp = null;

                GC.Collect();
            }
        }

    }
}
