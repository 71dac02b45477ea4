/*
 * Writes one badgetransaction row for each badge event and reads back the rows of a period as a
 * DataSet. Each method opens its own DatabaseController and closes and disposes it in a finally
 * block, so a failing statement still releases an OleDb connection. The shared SQLite connection
 * stays open. Times are stored as yyyyMMddHHmmss numbers, so comparing them as integers orders
 * them by time.
 */
using System;
using System.Data;

namespace torraLia
{
    /// <summary>
    /// Logs what happened to a badge (badgetransaction table) and reports the log for a period.
    /// </summary>
    public class BadgeTransactionController
    {
        public BadgeTransactionController()
        {
        }

        public void newBadgeTransaction(long pBadgeId, bool pStatus, string pMsg)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // Status is stored as 1 or 0. The current local time becomes a 14-digit number: at
                // 15:45:00 it ends in 154500, and the leading digits hold the year, month and day.
                rDBCtrl.executeNoneQuery("INSERT INTO badgetransaction (badge_id, status, message, transaction_date) VALUES (@p0, @p1, @p2, @p3)",
                    pBadgeId, pStatus ? 1 : 0, pMsg, Convert.ToInt64(DateTime.Now.ToString(DatabaseController.DATEFORMAT)));
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }

        public DataSet generateTransactionReport(DateTime pStart, DateTime pEnd)
        {
            DatabaseController rDBCtrl = new DatabaseController();
            try
            {
                // Both bounds are converted the same way as at insert and are inclusive, so a
                // transaction logged in the exact second of pEnd is still reported. The result
                // table is named transactions.
                return rDBCtrl.getDataSet("SELECT * FROM badgetransaction WHERE transaction_date >= @p0 AND transaction_date <= @p1 ORDER BY transaction_date", "transactions",
                    Convert.ToInt64(pStart.ToString(DatabaseController.DATEFORMAT)), Convert.ToInt64(pEnd.ToString(DatabaseController.DATEFORMAT)));
            }
            finally
            {
                rDBCtrl.closeConnection();
                rDBCtrl.Dispose();
            }
        }
    }
}
