/*
 * Holds the signed-in session values and turns loosely typed values (grid cells, row fields, text)
 * into strings, numbers, dates and flags, falling back to a default instead of throwing. isInt
 * goes through isLong, and isLong, isSingle and isBool end in isDoule, so a change to isDoule
 * changes them all. The database is reached through SQLHelper.ClsCN for the server time, the
 * operation log and bill numbering. CreateBillID and CreateBillCode both go through NextNumber,
 * which bumps a counter row in Xt_BillNumber and reads it back inside one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Pub_Class
{
    /// <summary>
    /// Shared state of the signed-in session and the value converters. The converters are also
    /// extension methods on object, so row["X"].isLong() reads like ClsPub.isLong(row["X"]).
    /// </summary>
    public static class ClsPub
    {
        public enum Enum_OKTag
        {
            Cancel = 0,
            OK = 1,
            OKButton = OK
        }

        public enum Enum_BillStatus
        {
            isAdd = 0,
            Edit = 1,
            raw = 2,
            保存 = 3
        }

        // The last message of a failed call (passed by ref/out to the helpers).
        public static string sExeReturnInfo = "";

        public static string CurUserName = "";
        public static string CurUserID = "";
        public static long HOrgID = 0;
        public static string AppPath = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Returned by isDate for null, DBNull or unparsable input, so an empty date reads as this
        /// fixed value rather than DateTime.MinValue.
        /// </summary>
        private static readonly DateTime NullDate = new DateTime(1900, 1, 1);

        /// <summary>
        /// Null and DBNull become the empty string; any other value is passed through its own
        /// ToString.
        /// </summary>
        public static string isStrNull(this object o)
        {
            if (o == null || o is DBNull)
            {
                return "";
            }
            return o.ToString();
        }

        public static double isDoule(this object o)
        {
            if (o == null || o is DBNull)
            {
                return 0;
            }
            if (o is bool)
            {
                return (bool)o ? 1 : 0;
            }
            if (o is IConvertible && !(o is string) && !(o is DateTime))
            {
                try
                {
                    return Convert.ToDouble(o);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            double d;
            // Text is parsed with the current culture's number format; text that does not parse,
            // such as "abc", gives 0.
            if (double.TryParse(o.ToString().Trim(), out d))
            {
                return d;
            }
            return 0;
        }

        public static long isLong(this object o)
        {
            if (o is long)
            {
                return (long)o;
            }
            if (o is int)
            {
                return (int)o;
            }
            // Decimals are cut toward zero, so 2.9m gives 2 and -2.9m gives -2.
            if (o is decimal)
            {
                return (long)decimal.Truncate((decimal)o);
            }
            long l;
            // Whole-number strings are parsed exactly here, keeping digits a double would lose.
            // Strings such as "3.7" fall through to isDoule and are truncated to 3.
            if (o is string && long.TryParse(((string)o).Trim(), out l))
            {
                return l;
            }
            double d = Math.Truncate(isDoule(o));
            // Doubles beyond the long range give 0 rather than an overflowed value.
            if (d > long.MaxValue || d < long.MinValue)
            {
                return 0;
            }
            return (long)d;
        }

        public static int isInt(this object o)
        {
            long l = isLong(o);
            // A value outside the int range gives 0, not a wrapped number: 3000000000 becomes 0.
            if (l > int.MaxValue || l < int.MinValue)
            {
                return 0;
            }
            return (int)l;
        }

        public static float isSingle(this object o)
        {
            return (float)isDoule(o);
        }

        public static bool isBool(this object o)
        {
            if (o == null || o is DBNull)
            {
                return false;
            }
            if (o is bool)
            {
                return (bool)o;
            }
            bool b;
            // "true" or "false" in any letter case parses directly. Otherwise any non-zero number
            // counts as true, so "2" is true while "0" and "abc" are false.
            if (bool.TryParse(o.ToString().Trim(), out b))
            {
                return b;
            }
            return isDoule(o) != 0;
        }

        public static DateTime isDate(this object o)
        {
            if (o is DateTime)
            {
                return (DateTime)o;
            }
            if (o == null || o is DBNull)
            {
                return NullDate;
            }
            DateTime d;
            // Parsed with the current culture's date format; text that does not parse gives
            // NullDate.
            if (DateTime.TryParse(o.ToString().Trim(), out d))
            {
                return d;
            }
            return NullDate;
        }

        // Placed unquoted into SQL for bit/flag columns.
        public static string BoolToString(bool b)
        {
            return b ? "1" : "0";
        }

        // A flag cell of a grid: a check box value, 1/0, or 是/√.
        public static bool GridToBool(object o)
        {
            // The text is trimmed before the two marks are checked. Any other value goes to
            // isBool, so "1", "True" and a checked box value also count as true.
            string s = isStrNull(o).Trim();
            if (s == "是" || s == "√")
            {
                return true;
            }
            return isBool(o);
        }

        public static string GetServerDate()
        {
            // -1 selects the date-and-time form.
            return GetServerDate(-1);
        }

        // iType 0: the date only; otherwise date and time.
        public static string GetServerDate(long iType)
        {
            // The time comes from the database server's getdate(), not the local clock. It is
            // formatted with the invariant culture, so the result is always dash-separated, such
            // as a four-digit year first.
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            DataSet ds = oCn.RunProcReturn("select getdate()", "ServerDate");
            DateTime d = isDate(ds.Tables[0].Rows[0][0]);
            if (iType == 0)
            {
                return d.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        // Takes the next number of the bill type from Xt_BillNumber, on its own connection, so
        // it is used up whatever becomes of the caller's transaction.
        private static long NextNumber(string sBillType, string sColumn)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            try
            {
                SqlParameter[] para = { oCn.MakeInParam("@HBillType", SqlDbType.VarChar, 50, sBillType) };
                // sColumn is built into the SQL text as a column name (HLastID or HLastNo from the
                // two callers), while the bill type is passed as a parameter.
                string sUpdate = "update Xt_BillNumber set " + sColumn + "=" + sColumn + "+1 where HBillType=@HBillType";
                oCn.BeginTran();
                // When no row was updated, the bill type has no counter yet. A zeroed row is
                // inserted and the increment repeated, so the first number handed out is 1.
                if (oCn.Execute(sUpdate, para) == 0)
                {
                    oCn.Execute("insert into Xt_BillNumber(HBillType,HLastID,HLastNo) values(@HBillType,0,0)", para);
                    oCn.Execute(sUpdate, para);
                }
                // Read back inside the same transaction, before Commit, so the value returned is
                // the one this increment produced.
                DataSet ds = oCn.RunProcReturn("select " + sColumn + " from Xt_BillNumber where HBillType=@HBillType", para, "Xt_BillNumber");
                oCn.Commit();
                return isLong(ds.Tables[0].Rows[0][0]);
            }
            catch (Exception)
            {
                // Undoes the partial increment and rethrows; the finally block then disposes the
                // connection in both the success and the failure case.
                oCn.RollBack();
                throw;
            }
            finally
            {
                oCn.CnDispose();
            }
        }

        public static long CreateBillID(string sBillType, ref string sReturn)
        {
            try
            {
                // one sequence for all bill types: bill types that share a table (and delete by HInterID) never share an ID
                return NextNumber("", "HLastID");
            }
            catch (Exception e)
            {
                // The message is stored for the caller and the exception still propagates.
                sReturn = e.Message;
                throw;
            }
        }

        // The code is the bill type followed by its number; callers always pass bNew = true.
        public static string CreateBillCode(string sBillType, ref string sReturn, bool bNew)
        {
            try
            {
                // The number is zero-padded to six digits: type "A" with counter 42 gives
                // "A000042", and counts above 999999 print more digits.
                return sBillType + NextNumber(sBillType, "HLastNo").ToString("000000");
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw;
            }
        }

        // One line a column: name, display index, width, visible; in <AppPath>/GridView/<form>.txt
        public static void SaveGridView(DataGridView oGrd, string sFormName, string sAppPath)
        {
            // The folder is created if it is missing, and the form's file is overwritten with
            // tab-separated UTF-8 text each time.
            string sDir = Path.Combine(sAppPath, "GridView");
            Directory.CreateDirectory(sDir);
            StringBuilder sb = new StringBuilder();
            foreach (DataGridViewColumn oCol in oGrd.Columns)
            {
                sb.AppendLine(oCol.Name + "\t" + oCol.DisplayIndex + "\t" + oCol.Width + "\t" + (oCol.Visible ? "1" : "0"));
            }
            File.WriteAllText(Path.Combine(sDir, sFormName + ".txt"), sb.ToString(), Encoding.UTF8);
        }

        public static void Add_Log(string sModName, string sAction, string sUser)
        {
            SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
            SqlParameter[] para = { oCn.MakeInParam("@HModName", SqlDbType.VarChar, 100, sModName),
                                    oCn.MakeInParam("@HAction", SqlDbType.VarChar, 500, sAction),
                                    oCn.MakeInParam("@HUser", SqlDbType.VarChar, 50, sUser) };
            // HDate comes from the server clock through getdate(); the three text values are sent
            // as parameters of the sizes given above.
            oCn.Execute("insert into Xt_OperationLog(HModName,HAction,HUser,HDate) values(@HModName,@HAction,@HUser,getdate())", para);
        }
    }
}
